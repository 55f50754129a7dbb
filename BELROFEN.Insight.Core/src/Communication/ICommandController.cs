namespace BELROFEN.Insight.Core.Communication
{
  using BELROFEN.Insight.Models;

  public interface ICommandController
  {
    #region  properties

    /// <summary>
    /// Gets the input argument model.
    /// </summary>
    /// <value>The input argument model.</value>
    InputArgumentModel InputArgumentModel { get; }

    #endregion

    #region Methods

    /// <summary>
    /// Throws when the application switch is absent.
    /// </summary>
    InputArgumentModel ConvertArgumentsToModel(string[] arguments);

    /// <summary>
    /// Stores the parsed model on success.
    /// </summary>
    bool IsInputArgumentsValid(string[] inputArguments);

    #endregion
  }
}
