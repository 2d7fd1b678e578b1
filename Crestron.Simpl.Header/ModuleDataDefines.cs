/// <summary>
/// ArrayType enumerations
/// </summary>
public enum ArrayType
{
    /// <summary>
    /// None means no brackets; GetArrayBrackets writes OneD as "[]" and TwoD as "[][]", and both
    /// "[,]" and jagged arrays are recorded as TwoD.
    /// </summary>
    None,
    OneD,
    TwoD
}

/// <summary>
/// Datatypes enumerations
/// </summary>
public enum Datatypes
{
    Void,
    String,
    SimplSharpString,
    Short,
    UShort,
    Int,
    UInt
}

public enum Errors
{
    Success,
    ModuleNotFound,
    ErrorOpeningModule,
    InvalidModule,
    ErrorWritingHeaderFileNamespaces,
    ErrorWritingHeaderFileComment,
    ErrorWritingHeaderFileStructs,
    ErrorWritingHeaderFileClassFunctions,
    ErrorWritingHeaderFileVariables,
    ErrorWritingHeaderFileProperties,
    ErrorWritingHeaderFileEvents,
    ErrorWritingHeaderFileDelegates
}

namespace Crestron.Simpl.Header
{
    public enum tagClassType
    {
        isClass,
        isStruct,
        /// <summary>
        /// ModuleClass.GetClassEnums collects enum values only when a class is tagged isEnum.
        /// </summary>
        isEnum,
    }
}
