using Microsoft.Cci.PeReader;

namespace TelreLix.Service.AstWalker.Cci;

/// <summary>
/// Host for portable assemblies: resolves their references from a folder of reference assemblies.
/// </summary>
public class PortableHost : DefaultHost
{
    public PortableHost(string portableAssemblyPath)
    {
        // References of the analysed assemblies are resolved from this folder.
        AddLibPath(portableAssemblyPath);
    }
}
