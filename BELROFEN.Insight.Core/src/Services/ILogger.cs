/*
 * Contract for logging a single message or a whole argument array.
 */
namespace BELROFEN.Insight.Core.Services
{
  public interface ILogger
  {
    #region Methods

    void Log(string message);

    void Log(string[] arguments);

    #endregion
  }
}
