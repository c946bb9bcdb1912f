/*
 * Declares an empty class with no members in the payments namespace.
 */
namespace Assets.Scripts.src.app.payments
{
	public class PaymentAssets
	{
	}
}
