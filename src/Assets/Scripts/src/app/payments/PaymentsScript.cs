/*
 * Declares an empty MonoBehaviour component with no fields or behavior.
 */
using UnityEngine;
namespace Assets.Scripts.src.app.payments
{
	public class PaymentsScript : MonoBehaviour
	{
	}
}
