/*
 * Contract for opening a path, sync or async, validating a URI and checking network availability.
 */
namespace BELROFEN.Insight.Core.Services
{
  using System.Threading.Tasks;

  public interface INetworkService
  {
    #region Methods

    void NavigateTo(string path);

    Task NavigateToAsync(string path);

    bool ValidateUri(string uri = "");

    bool IsNetworkAvailable();

    #endregion
  }
}
