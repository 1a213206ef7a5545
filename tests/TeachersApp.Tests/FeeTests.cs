/*
 * End-to-end checks of fee dues, receipts, online payment, admin collection reports and bus
 * tracking, driven through Session commands and the page text they return. Payments go through the
 * IPaymentService registered with DependencyService. One test sets Paid on that PaymentApps
 * instance to get a paid answer; without it, the payment test sees a failure. Server activity is
 * read from session.ServerLog, and one test changes the seed data through the Session constructor
 * before the app starts.
 */
using System;
using System.Text.RegularExpressions;
using Host;
using Xamarin.Forms;
using Xunit;

namespace TeachersApp.Tests
{
    public class FeeTests
    {
        /// <summary>
        /// The date n days before today, in the yyyy-MM-dd form the date pickers take.
        /// </summary>
        static string DaysAgo(int days) => DateTime.Today.AddDays(-days).ToString("yyyy-MM-dd");

        [Fact]
        public void StudentSeesDuesWithTheirTotalAndReceiptsWithTheirParticulars()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                var dues = session.Do("tap FeeDueButton");
                Assert.Contains("grid (SfListView): 3 items", dues);
                Assert.Contains("Transport Fee", dues);
                // The three dues add up to 8350, the figure a failed payment must leave unchanged.
                Assert.Contains("Total Due: 8350", dues);
                var receipts = session.Do("back", "tap FeePaidButton");
                Assert.Contains("grid (SfListView): 2 items", receipts);
                Assert.Contains("Total Paid: 2400", receipts);
                var details = session.Do("tap DetailsButton 1");
                Assert.Contains("[0] Term 2 Fee | 500", details);
                Assert.Contains("[1] Transport Fee | 400", details);
            }
        }

        [Fact]
        public void OnlinePaymentIsSavedOnTheServerAndTheUnpaidAnswerShowsAsAFailure()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                Assert.Contains("TotalDueLabel (Label): 7500", session.Do("tap PayButton"));
                // The first account shows 7500. Picking the second shows 850, and typing 900 is
                // cut back to 850, that account's due; 7500 + 850 gives the 8350 total.
                var account = session.Do("pick StatePicker 1", "type AmountEntry 900");
                Assert.Contains("TotalDueLabel (Label): 850", account);
                Assert.Contains("AmountEntry (Entry): 850", account);
                var paid = session.Do("tap PhonePe", "tap Pay");
                Assert.Contains("[payment] PhonePe: 850.00 to Demo School Transport <demoschool.bus@okbank>", paid);
                // The unpaid answer is shown as a failure, but the request is still in the server
                // log and the dues total stays 8350.
                Assert.Contains("FailLabel (Label): Payment failed", paid);
                Assert.Contains("request 1: student 1001 pays 850.0 by PhonePe to demoschool.bus@okbank", session.ServerLog.ToString());
                Assert.Contains("request 1: FAILURE", session.ServerLog.ToString());
                Assert.Contains("Total Due: 8350", session.Do("back", "tap FeeDueButton"));
            }
        }

        [Fact]
        public void APaidAnswerBecomesAReceiptThatClearsTheAccountsOldestDuesFirst()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                ((PaymentApps)DependencyService.Get<IPaymentService>()).Paid = true;
                // Paying 3500 on the first account clears the 3000 Term 2 fee in full and puts the
                // remaining 500 on Term 3. Dues drop from 8350 to 4850 and paid rises from 2400 to
                // 5900, and receipt 2 lists that split.
                var paid = session.Do("tap PayButton", "type AmountEntry 3500", "tap PhonePe", "tap Pay");
                Assert.Contains("-> SUCCESS", paid);
                Assert.Contains("SuccessLabel (Label): Payment successful", paid);
                var dues = session.Do("back", "tap FeeDueButton");
                Assert.Contains("grid (SfListView): 2 items", dues);
                Assert.DoesNotContain("Term 2 Fee", dues);
                Assert.Contains("Total Due: 4850", dues);
                var receipts = session.Do("back", "tap FeePaidButton");
                Assert.Contains("OP-1", receipts);
                Assert.Contains("Total Paid: 5900", receipts);
                var details = session.Do("tap DetailsButton 2");
                Assert.Contains("[0] Term 2 Fee | 3000", details);
                Assert.Contains("[1] Term 3 Fee | 500", details);
            }
        }

        [Fact]
        public void PayingWithNoAmountShowsItsAlertAndSavesNothing()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                // With no amount the page stops before any payment request, so the server log has
                // no payment line.
                Assert.Contains("Amount not entered", session.Do("tap PayButton", "tap PhonePe", "tap Pay"));
                Assert.DoesNotContain("[payment]", session.ServerLog.ToString());
            }
        }

        [Fact]
        public void AdminSeesCollectionsAndDuesWithTheirTotalsForTheDatesPicked()
        {
            using (var session = new Session())
            {
                Assert.Contains("As on Date Dues - 2", session.Login("admin1", "admin123", 1));
                var fees = session.Do("tap FeePaidButton");
                Assert.Contains("[1] Total Paid | 1200", fees);
                // Moving the from date back four days widens the range and raises total paid from
                // 1200 to 6100.50. The store report from one day back totals 630.
                fees = session.Do($"pick FromDatePicker {DaysAgo(4)}", "tap SaveButton");
                Assert.Contains("[1] F-502 | 2500.50", fees);
                Assert.Contains("[4] Total Paid | 6100.50", fees);
                var store = session.Do("back", "tap PayButton", $"pick FromDatePicker {DaysAgo(1)}", "tap SaveButton");
                Assert.Contains("[2] Total Paid | 630", store);
                var dues = session.Do("back", "tap FeeDueButton");
                Assert.Contains("[1] Kiran Das | 2499.50", dues);
                Assert.Contains("Total Due: 6349.50", dues);
                // Dues as on four days ago leave one row of 3000, against 6349.50 as of today.
                dues = session.Do($"pick AsOnDatePicker {DaysAgo(4)}", "tap SaveButton");
                Assert.Contains("grid (SfDataGrid): 1 items", dues);
                Assert.Contains("Total Due: 3000", dues);
            }
        }

        [Fact]
        public void StudentSeesTheBussLastPositionFromTheServersLog()
        {
            using (var session = new Session())
            {
                session.Login("student1", "stud123");
                var bus = session.Do("tap GPSButton");
                Assert.Contains("Status: ONLINE", bus);
                // The \1 backreference requires the coordinates in the marker caption to equal the
                // pair printed after the map name, so both come from the same position.
                Assert.Matches(@"customMap \(CustomMap\): \((17\.\d+, 78\.\d+)\) within 1609 m \| Bus 7, TS09 UB 4107 9800007007 \(\1\)", bus);
            }
        }

        [Fact]
        public void TeacherSeesEachBusThenTheTrailOfTheOnePickedAndStartsAndStopsBuses()
        {
            using (var session = new Session())
            {
                session.Login("teacher1", "teach123");
                var buses = session.Do("tap GPSButton");
                Assert.Contains("Bus 7, Ramesh", buses);
                Assert.Contains("Bus 9, Salim", buses);
                var trail = session.Do("pick BusPicker 0");
                Assert.DoesNotContain("Bus 9", trail);
                Assert.Contains("24 km/h (17.385, 78.4867)", trail);
                // Picking bus 0 shows that bus's label on at least four trail points and leaves
                // the other bus out.
                Assert.True(Regex.Matches(trail, "Bus 7, Ramesh").Count >= 4);
                Assert.Contains("[1] Bus 9 (TS09 UB 4109) | Stopped", session.Do("tap Buses"));
                // Start is tapped without an index and starts Bus 9, the stopped one; Stop later
                // stops Bus 7.
                Assert.Contains("Buses information successfully sent.", session.Do("tap Start", "tap NextButton"));
                Assert.Contains("[1] Bus 9 (TS09 UB 4109) | Started", session.Do("back", "tap Buses"));
                session.Do("tap Stop", "tap NextButton");
                Assert.Contains("[0] Bus 7 (TS09 UB 4107) | Stopped", session.Do("back", "tap Buses"));
                Assert.Contains("[bus] Bus 9 started by Ravi Kumar", session.ServerLog.ToString());
            }
        }

        [Fact]
        public void AStoppedBusShowsOfflineAndHidesTheMap()
        {
            // The seed action edits the seed JSON before the app starts, marking the first vehicle
            // state stopped. As a result the student's bus reads OFFLINE and shows no map.
            using (var session = new Session(seed => seed["vehicleStates"][0]["StartStop"] = false))
            {
                session.Login("student1", "stud123");
                var bus = session.Do("tap GPSButton");
                Assert.Contains("Status: OFFLINE", bus);
                Assert.DoesNotContain("customMap", bus);
            }
        }
    }
}
