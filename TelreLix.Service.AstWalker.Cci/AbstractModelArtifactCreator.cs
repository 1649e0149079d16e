/*
 * Base for creators that turn Cci metadata into domain model artifacts: it holds the code model
 * and current system that subclasses such as the field creator fill, one type name formatter
 * shared by all instances, and a mapping from Cci member visibility to the domain's own visibility
 * enum.
 */
using Microsoft.Cci;
using TelreLix.Domain.Model;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Service.AstWalker.Cci;

public abstract class AbstractModelArtifactCreator
{
    protected ICodeModel model;
    protected SystemDefinition system;
    /// <summary>
    /// Static, so every creator in the process shares this one formatter instance.
    /// </summary>
    protected static TypeNameFormatter formatter = new TypeNameFormatter();

    public AbstractModelArtifactCreator(ICodeModel model, SystemDefinition currentSystem)  
    {
        this.model = model;
        this.system = currentSystem;
    }
    
 /// <summary>
 /// Each Cci visibility maps to the domain value of the same name, and any value not listed also
 /// falls back to Other.
 /// </summary>
 public MemberVisibility MapVisibility(TypeMemberVisibility typeMemberVisibility)
 {
   if (typeMemberVisibility == TypeMemberVisibility.Private)
         return MemberVisibility.Private;
      else if (typeMemberVisibility == TypeMemberVisibility.Public)
         return MemberVisibility.Public;
      else if (typeMemberVisibility == TypeMemberVisibility.Assembly)
         return MemberVisibility.Assembly;
      else if (typeMemberVisibility == TypeMemberVisibility.Default)
         return MemberVisibility.Default;
      else if (typeMemberVisibility == TypeMemberVisibility.Family)
         return MemberVisibility.Family;
      else if (typeMemberVisibility == TypeMemberVisibility.FamilyAndAssembly)
         return MemberVisibility.FamilyAndAssembly;
      else if (typeMemberVisibility == TypeMemberVisibility.FamilyOrAssembly)
         return MemberVisibility.FamilyOrAssembly;
      else if (typeMemberVisibility == TypeMemberVisibility.Other)
         return MemberVisibility.Other;
      else
         return MemberVisibility.Other;
 }
}
