namespace BELROFEN.Insight.Common
{
  /// <summary>
  /// Indicates the application which calls the functionality and needs to be
  /// handled differently if other applications are called.
  /// </summary>
	public enum ApplicationName
	{
    /// <summary>
    /// Not defined.
    /// </summary>
		None,
    /// <summary>
    /// Indicates that PRIROLOR Connect calls the functionality.
    /// </summary>
    BKConnect,
    /// <summary>
    /// Indicates that Pulse Lab Shop calls the functionality.
    /// </summary>
    PulseLabShop,
    /// <summary>
    /// Indicates that DAQ Handshake calls the functionality.
    /// </summary>
		DAQH,
    /// <summary>
    /// The members have no explicit values, so their numbers follow from their order: None is 0 and
    /// News is 5. Inserting or reordering members changes any number that has been stored or
    /// compared.
    /// </summary>
    ApplicationUpdater,
    News
  }
}
