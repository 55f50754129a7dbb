namespace LicenseUpdaterApp
{
    using System.ComponentModel;

    /// <summary>
    /// State-change notification class for WPF databinding 
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Event for state-change notification 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method for notifying state changes 
        /// </summary>
        /// <param name="property">Name of the property that has just changed</param>
        /// <remarks>If the event PropertyChanged is not null, this method is executed informing:
        /// - The object sending the event
        /// - The event parameters to know that the property has just changed
        /// </remarks>
        protected void RaisePropertyChanged(string property)
        {
            // The property name is a plain string. It must match the bound property name exactly,
            // or no binding refreshes.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
