/*
 * Enumerates three culture names, with underscores because identifiers cannot hold hyphens.
 */
namespace BELROFEN.Insight.Core.Environment
{
  public enum EnvironmentCulture
  {
    en_GB,
    en_US,
    en_DK,

  }
}
