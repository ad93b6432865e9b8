/// <summary>
/// Holds the GUID strings that the Guid attributes on the API's interfaces, structs and enums refer
/// to, giving each exported type a fixed COM identity. They are const because attribute arguments
/// must be constant expressions. The class is internal, so only this assembly can name the
/// constants, while the GUIDs themselves reach COM through the attributes.
/// </summary>
internal class TORLAFEN_UIDS
{

#region Unique IDs 

	public const string UUID_DEFINE_TypeLib					= "864615B4-5CC5-4FF1-8884-A070F7354F9A";
	/// <summary>
	/// Applied to OECDOMRowArr, so the constant's name does not match the struct it identifies.
	/// </summary>
	public const string UUID_DEFINE_OECDOMData				= "4013FA37-3ABD-4f73-8BF2-77D8C7C05076";
    /// <summary>
    /// Hex letter case is mixed across entries, but Guid parsing ignores case, so both spellings
    /// give the same value.
    /// </summary>
    public const string UUID_DEFINE_TORLAFENOrderType			= "fa17e417-3ec8-4ef7-bdd8-cbf1d62eab30";
    public const string UUID_DEFINE_TORLAFENOrderState			= "0df11a65-6032-469a-b4da-b51018bf795a";
    public const string UUID_DEFINE_TORLAFENOrderTIF				= "fbcaa552-61d5-45c4-86a5-dfcf8a73119a";
    public const string UUID_DEFINE_TORLAFENOrderAddParams		= "6d5274d6-1c99-4f26-8a56-ffb7f669c59d";
    public const string UUID_DEFINE_TORLAFENOrderParams			= "8c31f53c-1763-43c7-a0a9-6ff1c5172a49";
    public const string UUID_DEFINE_TORLAFENOrderBaseData		= "22b30f9e-b523-49e3-b1c3-81865647b669";
    public const string UUID_DEFINE_TORLAFENOrderCollType		= "0117980b-6198-4ead-9b92-5270ec26488a";
    public const string UUID_DEFINE_TORLAFENOrderCollParams		= "7f6fef83-e89c-4c97-b134-fdc7c207ac29";
    public const string UUID_DEFINE_TORLAFENConnectParams		= "6e58bcd9-15d0-40a4-b396-2bcd8aa12e02";
    public const string UUID_DEFINE_TORLAFENHistoryType			= "47b1d270-6289-4d4f-b105-fa3dd7330c35";
    public const string UUID_DEFINE_TORLAFENHistoryRequestParams	= "7293b657-5bc1-4d94-b11b-35926a2c7b0f";
    /// <summary>
    /// Applied to OECRTDataArr, not to OECRTData, which carries no Guid attribute.
    /// </summary>
    public const string UUID_DEFINE_OECRTData				= "492fa536-fa79-4415-b625-2c67922c6028";
    public const string UUID_DEFINE_TORLAFENDataInfo				= "5fc0c07b-6929-4973-8eaf-df9c3f72b8eb";
    public const string UUID_DEFINE_TORLAFENTickData				= "a94bf5ee-2c77-476c-86d1-3a499ef0222e";
    public const string UUID_DEFINE_TORLAFENTradeType			= "D72A3BA1-3B39-4d07-B178-CCAB25BE4B7B";
    public const string UUID_DEFINE_TORLAFENBarData				= "a1c1b7a6-51dd-42c9-a34c-2aea4aae12e5";
    public const string UUID_DEFINE_TORLAFENContractType			= "b43d5ecc-8915-43ef-956b-3c3db1ee6315";
    public const string UUID_DEFINE_TORLAFENContractData			= "0376fb49-1634-4c31-ba8d-428083c1362c";
    public const string UUID_DEFINE_TORLAFENSubscrType			= "2572E2A8-B573-4013-B7D3-C74B11DD600D";
    public const string UUID_DEFINE_TORLAFENReplayType			= "866ffc0a-e151-401e-bf58-54508cbc2c7b";
    public const string UUID_DEFINE_TORLAFENOrderStateEvent		= "81a599aa-7d6e-4b4d-ab26-63db23a08480";
    public const string UUID_DEFINE_TORLAFENOrderFill			= "faeb5242-df81-42df-a45a-963c54970dce";
    public const string UUID_DEFINE_TORLAFENOrderFilledEvent		= "7aa71c64-c03e-4c67-8943-b969b0635f69";
    public const string UUID_DEFINE_TORLAFENOrderConfirmedEvent	= "858579fb-eec7-4039-9bcf-c1e587be850b";
    /// <summary>
    /// Two types given the same value here would share one COM identity, so any new entry needs a
    /// freshly generated GUID.
    /// </summary>
    public const string UUID_DEFINE_TORLAFENAvgPositionChangedEvent = "253743c1-ba9b-4bc7-8230-e55eb8e73d07";
	/// <summary>
	/// Identifies ITS_APIInterface, and the next constant identifies ITS_APIEvents; changing either
	/// changes the interface ID that COM clients and event sinks bind to.
	/// </summary>
	public const string UUID_DEFINE_API4Interface			= "db69cb11-3071-48fa-97ab-846128f12bda";
	public const string UUID_DEFINE_API4Events				= "b73b7eef-3cc8-456e-9830-a8f1e2dec60a";
	public const string CLSID_DEFINE_APIClass				= "b400ba78-505d-498c-9800-01e2f4c94af4";

#endregion

}
