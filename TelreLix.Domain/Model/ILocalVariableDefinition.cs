/*
 * Describes a named local variable: its type, its enclosing method, constant and modified flags,
 * and an AddType operation.
 */
using System;
using TelreLix.Domain.Model.Definition;

namespace TelreLix.Domain.Model
{
    public interface ILocalVariableDefinition : INamedCodeModelElement
    {
        ITypeDefinition Type { get; set; }
        IMethodDefinition EnclosingMethod { get; set; }
        bool IsConstant { get; set; }
        bool IsModified { get; set; }
        void AddType(ITypeDefinition type);
    }
}
