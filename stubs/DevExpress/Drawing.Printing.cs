/*
 * Stand-in for the reporting toolkit's paper kinds.
 */
namespace DevExpress.Drawing.Printing;

public enum DXPaperKind
{
    Custom,
    A4,
}
