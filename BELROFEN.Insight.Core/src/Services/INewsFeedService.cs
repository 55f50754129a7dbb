/*
 * Contract that returns, for one ApplicationName, lists of its latest software updates and latest
 * news items as model objects.
 */
namespace BELROFEN.Insight.Core.Services
{
  #region Using Directives

  using System.Collections.Generic;

  using BELROFEN.Insight.Common;
  using BELROFEN.Insight.Models;

  #endregion

  public interface INewsFeedService
  {
    #region Methods

    List<SoftwareUpdateItemModel> GetLatestSoftwareUpdates(ApplicationName applicationName);

    List<NewsItemModel> GetLatestNews(ApplicationName applicationName);

    #endregion
  }
}
