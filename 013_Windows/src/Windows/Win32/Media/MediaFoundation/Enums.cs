namespace Windows.Win32.Media.MediaFoundation;

/// <summary>The type of an attribute value.</summary>
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal enum MF_ATTRIBUTE_TYPE
{
	MF_ATTRIBUTE_UINT32 = 19,
	MF_ATTRIBUTE_UINT64 = 21,
	MF_ATTRIBUTE_DOUBLE = 5,
	MF_ATTRIBUTE_GUID = 72,
	MF_ATTRIBUTE_STRING = 31,
	MF_ATTRIBUTE_BLOB = 4113,
	MF_ATTRIBUTE_IUNKNOWN = 13,
}

/// <summary>How two attribute stores are compared.</summary>
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.259+d1c8bbbdf0.RR")]
internal enum MF_ATTRIBUTES_MATCH_TYPE
{
	MF_ATTRIBUTES_MATCH_OUR_ITEMS = 0,
	MF_ATTRIBUTES_MATCH_THEIR_ITEMS = 1,
	MF_ATTRIBUTES_MATCH_ALL_ITEMS = 2,
	MF_ATTRIBUTES_MATCH_INTERSECTION = 3,
	MF_ATTRIBUTES_MATCH_SMALLER = 4,
}
