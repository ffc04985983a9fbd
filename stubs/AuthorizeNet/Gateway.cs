// Replacement for the Authorize.Net .NET SDK (namespace AuthorizeNet: AIM Gateway, CIM
// CustomerGateway): the members the program calls. Nothing goes to the network: every charge is
// declined unless Gateway.ApproveCharges has been set to true (by a test).

namespace AuthorizeNet
{
    public enum ServiceMode
    {
        Test,
        Live
    }

    public interface IGatewayRequest
    {
        decimal Amount { get; }
    }

    public interface IGatewayResponse
    {
        bool Approved { get; }
        decimal Amount { get; }
        string ResponseCode { get; }
        string Message { get; }
    }

    /// <summary>
    /// A card charge (AUTH_CAPTURE).
    /// </summary>
    public class AuthorizationRequest : IGatewayRequest
    {
        public AuthorizationRequest(string cardNumber, string expirationMonthAndYear, decimal amount, string description)
        {
            Amount = amount;
        }

        public decimal Amount { get; private set; }

        public AuthorizationRequest AddCardCode(string cardCode)
        {
            return this;
        }

        public AuthorizationRequest AddCustomer(string id, string email, string firstName, string lastName, string address, string city, string state, string zip)
        {
            return this;
        }

        public AuthorizationRequest AddInvoice(string invoiceNumber)
        {
            return this;
        }
    }

    public class GatewayResponse : IGatewayResponse
    {
        public GatewayResponse(bool approved, decimal amount)
        {
            Approved = approved;
            Amount = approved ? amount : 0;
            ResponseCode = approved ? "1" : "2";
            Message = approved ? "This transaction has been approved." : "This transaction has been declined.";
        }

        public bool Approved { get; private set; }
        public decimal Amount { get; private set; }
        public string ResponseCode { get; private set; }
        public string Message { get; private set; }
    }

    /// <summary>
    /// The AIM gateway.
    /// </summary>
    public class Gateway
    {
        /// <summary>
        /// Stand-in only: when true, every charge is approved; otherwise every charge is declined.
        /// </summary>
        public static bool ApproveCharges { get; set; }

        public Gateway(string apiLogin, string transactionKey, bool testMode)
        {
        }

        public IGatewayResponse Send(IGatewayRequest request)
        {
            return new GatewayResponse(ApproveCharges, request.Amount);
        }
    }

    /// <summary>
    /// The CIM gateway: charges stored customer payment profiles.
    /// </summary>
    public class CustomerGateway
    {
        public CustomerGateway(string apiLogin, string transactionKey, ServiceMode mode)
        {
        }

        public IGatewayResponse AuthorizeAndCapture(string profileID, string paymentProfileID, decimal amount)
        {
            return new GatewayResponse(Gateway.ApproveCharges, amount);
        }
    }
}
