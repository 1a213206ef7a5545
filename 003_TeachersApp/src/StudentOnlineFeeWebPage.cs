/*
 * Shows a payment gateway in a WebView for one Payment and turns the gateway's redirect to the
 * return address into a result. The page builds the gateway URL from the payment, watches
 * navigation for that return address, and reports at most once, on the redirect or on the back
 * button, by filling the payment's status fields, sending "PaymentCompleted" through
 * MessagingCenter and popping itself.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace TeachersApp
{
    public class StudentOnlineFeeWebPage : ContentPage
    {
        const string GatewayUrl = "https://pay.schoolhub.example/";
        const string ReturnUrl = GatewayUrl + "return";

        readonly Payment payment;
        readonly WebView PaymentWebView;
        /// <summary>
        /// reported lets Report act only the first time, so a return redirect and a back press
        /// cannot both send a result.
        /// </summary>
        bool reported;

        public StudentOnlineFeeWebPage(Payment payment)
        {
            this.payment = payment;
            Title = payment.PayBy;
            // Only remarks and the return address are escaped; PayBy, Ref_Id and Amount go in as
            // their plain string forms.
            PaymentWebView = new WebView
            {
                Source = GatewayUrl + payment.PayBy + "?ref=" + payment.Ref_Id + "&amount=" + payment.Amount + "&remarks=" + Uri.EscapeDataString(payment.Trans_Remarks) + "&return=" + Uri.EscapeDataString(ReturnUrl),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            PaymentWebView.Navigating += WebView_Navigating;
            Content = PaymentWebView;
        }

        void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Matching by prefix catches the return address with any query string appended.
            if (e.Url.StartsWith(ReturnUrl))
            {
                // Cancelling stops the WebView from loading the return address; only its query
                // string is read.
                e.Cancel = true;
                // Keeps pairs with exactly one "=", so "status=ok&txnid=T1" becomes status to ok
                // and txnid to T1; a repeated key makes ToDictionary throw.
                var answer = new Uri(e.Url).Query.TrimStart('?').Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2)
                    .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]));
                // A missing status is reported as "failure" and a missing txnid as an empty
                // string.
                Report(answer.ContainsKey("status") ? answer["status"] : "failure", answer.ContainsKey("txnid") ? answer["txnid"] : "");
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press; Report pops the page, and once a report has
            // been sent it returns early, so the press then does nothing.
            Report("cancelled", "");
            return true;
        }

        void Report(string status, string transId)
        {
            if (reported)
            {
                return;
            }
            reported = true;
            payment.Status = status;
            // Trans_Ref takes the payment's own Ref_Id, and ResponseCode repeats the status text.
            payment.Trans_Ref = payment.Ref_Id;
            payment.Trans_Id = transId;
            payment.ResponseCode = status;
            // Subscribers receive the filled payment only if they listen for this message name
            // with App.CurrentApp's type as sender.
            MessagingCenter.Send(App.CurrentApp, "PaymentCompleted", payment);
            // PopAsync is not awaited, so Report returns before the page is removed.
            Navigation.PopAsync();
        }
    }
}
