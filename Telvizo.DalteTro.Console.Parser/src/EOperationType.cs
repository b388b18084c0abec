using System;

namespace Telvizo.DalteTro.Console.Parser
{
    /// <summary>
    /// The parse operations of key operations and templates; the numbers are the OperationTypes
    /// values the format wizard stores in keyoperations.operationtype and templates.operationtype.
    /// </summary>
    enum EOperationType
    {
        CHKMatch_Number = (int)OperationTypes.Integer,
        CHKMatch_IPv4 = (int)OperationTypes.IP_V4_Address,
        CHKMatch_CharMatch = (int)OperationTypes.Character_Match,
        CHKMatch_RestOfMessage = (int)OperationTypes.Rest_of_Message,
        CHKMatch_Word = (int)OperationTypes.Word,
        CHKMatch_Find = (int)OperationTypes.UpTo,
        CHKMatch_ISODateTime = (int)OperationTypes.Timestamp_ISO_Format,
        CHKMatch_UnixTimestamp = (int)OperationTypes.Timestamp_Unix_Format,
        CHKMatch_DateTimeByFormat = (int)OperationTypes.Timestamp_Custom_Format,
        CHKMatch_XMLElement = (int)OperationTypes.XMLElement,
        CHKMatch_CSV = (int)OperationTypes.CVSField,
        CHKMatch_VarIsString = (int)OperationTypes.Copy_Property
    }
}
