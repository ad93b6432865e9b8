/// <summary>
/// This class defines all of the component and type library UIDS used by the component.
/// </summary>
class BC_UIDS
{
	// The type library resource ID.
	//
	public const string UUID_DEFINE_TypeLib = "C0A3BB36-C27B-4CA5-AA2C-1DEBDC415307";

	// IDispatch interface id's
	//
	public const string UUID_DEFINE_BCContractData = "D76E5D10-B295-4032-B276-B68A4E26AAF6";
	/// <summary>
	/// These GUIDs identify the COM interfaces to registered clients, so changing any of them
	/// breaks existing callers until they are rebuilt and re-registered.
	/// </summary>
	public const string UUID_DEFINE_BCRTData = "40E778FA-3C81-4C40-8F34-72F919641EF2";
	public const string UUID_DEFINE_BC_APIInterface = "D66E481B-011E-49FC-98A7-1282EDCEEEEA";
	public const string UUID_DEFINE_BC_APIEvents = "3C11DE83-3081-498F-9F57-B414FBB13D10";
    public const string UUID_DEFINE_BC_APIHTEvents = "09074609-C650-42DB-B02D-94E564601F40";
    public const string UUID_DEFINE_BC_APIHTEvents2 = "7EEA568E-FCD0-48A7-A417-84BE6502934F";
    /// <summary>
    /// The class id is the one clients create by, so it must stay unique and fixed across builds.
    /// </summary>
    public const string UUID_DEFINE_BC_APIClass = "6B415CC1-F47C-492D-9A74-77B6414CBF90";

};
