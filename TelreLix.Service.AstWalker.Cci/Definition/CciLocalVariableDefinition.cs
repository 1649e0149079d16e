using TelreLix.Domain.Model.Definition;

namespace TelreLix.Service.AstWalker.Cci.Definition
{
    /// <summary>
    /// Local Variable, e.g. filled in instruction code
    /// </summary>
    public class CciLocalVariableDefinition : LocalVariableDefinition
    {
      /// <summary>
      /// Unsigned key carried alongside the base definition; callers must assign it themselves.
      /// </summary>
      public uint InternalKey{ get; set; }
    }
 }
