/*
 * Names three tile appearance choices, valued in declaration order from zero.
 */
namespace PRIROLOR.Platform.Presentation.WPFStyles
{
    public enum TileStyle
    {
        Metro,
        NeutralMetro,
        NeutralOutlined
    }
}
