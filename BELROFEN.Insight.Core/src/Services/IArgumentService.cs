namespace BELROFEN.Insight.Core.Services
{
  using BELROFEN.Insight.Models;

  public interface IArgumentService
  {
    #region Methods

    /// <summary>
    /// Checks the argument.
    /// </summary>
    /// <param name="arguments">The arguments.</param>
    InputArgumentModel CheckArgument(string[] arguments);

    #endregion
  }
}
