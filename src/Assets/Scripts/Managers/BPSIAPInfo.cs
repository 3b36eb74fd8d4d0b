/*!
 * \brief A product of the app store, as loaded from it
 */
public class BPSIAPInfo
{
	public string productIdentifier;
	/// <summary>
	/// Price and symbol are the store's own strings, copied without parsing.
	/// </summary>
	public string price;
	public string currencySymbol;
}
