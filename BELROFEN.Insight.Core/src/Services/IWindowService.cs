/*
 * Contract for opening windows by view-model type, optionally with an instance, and closing them
 * by name.
 */
namespace BELROFEN.Insight.Core.Services
{
  public interface IWindowService
  {
    #region Methods

    void ShowWindow<TViewModel>(TViewModel viewModel);

    void ShowWindow<TViewModel>();

    void CloseWindow<TViewModel>(string windowName);

    #endregion
  }
}
