using System.Threading.Tasks;

namespace TeachersApp
{
    public interface IPaymentService
    {
        /// <summary>
        /// Starts the payment. The result arrives as the "PaymentCompleted" message sent by App.
        /// </summary>
        Task OpenPayment(Payment payment);
    }
}
