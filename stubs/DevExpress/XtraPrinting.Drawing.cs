/*
 * Stand-in for the reporting toolkit's image source: an image's format and data as given.
 */
namespace DevExpress.XtraPrinting.Drawing;

public record ImageSource(string Format, string Data);
