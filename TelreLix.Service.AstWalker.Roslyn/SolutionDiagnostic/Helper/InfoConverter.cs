/*
 * Maps Roslyn enums onto the domain's own enums, accessibility to MemberVisibility and type kind
 * to TypeType, with a catch-all value for anything not listed.
 */
using System;
using Microsoft.CodeAnalysis;
using TelreLix.Domain.Model;

namespace SolutionDiagnostic.Helper
{
    internal class InfoConverter
    {
        public static MemberVisibility GetVisibility(Accessibility accessibility)
        {
            switch (accessibility)
            {
                case Accessibility.Public:
                    return MemberVisibility.Public;
                case Accessibility.Private:
                    return MemberVisibility.Private;
                case Accessibility.Internal:
                    return MemberVisibility.Internal;
                case Accessibility.Protected:
                    return MemberVisibility.Protected;
                case Accessibility.ProtectedAndInternal:
                    return MemberVisibility.ProtectedAndInternal;
                // Roslyn's protected internal, meaning accessible from derived types or from the
                // same assembly, becomes FamilyOrAssembly, while private protected keeps its own
                // name.
                case Accessibility.ProtectedOrInternal:
                    return MemberVisibility.FamilyOrAssembly;
                // NotApplicable and any other value become Unknown.
                default:
                    return MemberVisibility.Unknown;
            }
        }
        public static TypeType GetTypeKind(TypeKind typeKind)
        {
            switch (typeKind)
            {
                case TypeKind.Class: return TypeType.Class;
                case TypeKind.Interface: return TypeType.Interface;
                case TypeKind.Struct: return TypeType.Struct;
                case TypeKind.Enum: return TypeType.Enum;
                case TypeKind.Delegate: return TypeType.Delegate;
                // Arrays, pointers, type parameters, error types and all other kinds become Other.
                default: return TypeType.Other;
            }
        }
    }
}
