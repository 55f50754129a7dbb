namespace BELROFEN.Insight.Models
{
    
    // Mode to store possible information pass by the call of the Update Tool
    public class InputArgumentModel
    {
        /// <summary>
        /// Fields stay at their defaults (null and false) until the caller fills them; nothing here
        /// sets them.
        /// </summary>
        public string Application;
        public bool TestEnvironment;
        public bool ForceUpdate;

        public InputArgumentModel()
        {
            
        }

    }
    
}
