/*
 * Stand-in for the Galralin framework's reporting contracts module, on which the module depends.
 */
using Ixtetor.Galralin.Modularity;

namespace Ixtetor.Galralin.DevExpress;

public class GalralinDevExpressApplicationContractsModule : GalralinModule
{
}
