namespace TelreLix.Domain.Model
{
    /// <summary>
    /// Type Type, what kind of type..
    /// </summary>
    public enum TypeType
    {
        /// <summary>
        /// Class
        /// </summary>
        Class,
        /// <summary>
        /// Interface
        /// </summary>
        Interface,
        /// <summary>
        /// Delegate
        /// </summary>
        Delegate,
        /// <summary>
        /// Enum
        /// </summary>
        Enum,
        /// <summary>
        /// Struct
        /// </summary>
        Struct,
        /// <summary>
        /// Value
        /// </summary>
        ValueType,
        /// <summary>
        /// Enum Value ..?
        /// </summary>
        EnumValue = 0x0047,
        /// <summary>
        /// Com Object, realize this somehow
        /// </summary>
        ComObject = 0x0063,
        /// <summary>
        /// Pointer, realize this...
        /// </summary>
        Pointer = 0x00c8,
        /// <summary>
        /// Function Pointer, not supported (^^ generic function pointers ...) for now!
        /// </summary>
        FunctionPointer = 0x00c9,
        /// <summary>
        /// Any other kind of type
        /// </summary>
        Other,
        /// <summary>
        /// Each alias shares its target's value. Other has no initializer, so it takes
        /// FunctionPointer + 1 (0xc9 + 1 = 0xca). The members before EnumValue run from 0 to 5.
        /// </summary>
        Structure = Struct,
        COMObject = ComObject,
        /// <summary>
        /// INTERFACE equals Interface (1), so a switch cannot have a case for both.
        /// </summary>
        INTERFACE = Interface
    }
}
