/*
 * Stand-in for the reporting toolkit's image placement settings.
 */
namespace DevExpress.XtraPrinting;

public enum ImageAlignment
{
    Default,
    MiddleCenter,
}

public enum ImageSizeMode
{
    Normal,
    StretchImage,
}
