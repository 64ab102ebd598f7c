/*
 * Stand-in for the reporting toolkit's drawing types: a font and page margins as plain values.
 */
namespace DevExpress.Drawing;

public record DXFont(string Name, float Size);

public record DXMargins(float Left, float Right, float Top, float Bottom);
