// Stand-in for the school's backend: the fee, payment, collection and bus paths. Fee accounts keep their UPI ids Base64-encoded (FirmCaption); a GPS log entry counts from the server's start ("At", in seconds).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;
using static SchoolServer.Api;

namespace SchoolServer
{
    public static class FeeRoutes
    {
        public static void Map(Api api)
        {
            var store = api.Store;
            var started = DateTime.Now;

            JsonArray WithTotalPaid(IEnumerable<JsonObject> receipts)
            {
                var paid = receipts.OrderBy(r => Day(Store.Text(r, "ReceiptDate"))).Select(r => (JsonNode)r.DeepClone()).ToList();
                paid.Add(new JsonObject { ["ReceiptNo"] = "Total Paid", ["Amount"] = Money(paid.Sum(r => Amount((JsonObject)r, "Amount"))) });
                return new JsonArray(paid.ToArray());
            }

            IResult Receipts(HttpRequest request, JsonObject user, string table)
            {
                if (!Store.Flag(user, "IsAdmin") || Store.Text(user, "StudentId") != Q(request, "studentId"))
                {
                    return Results.Unauthorized();
                }
                var from = Day(Q(request, "fromDate"));
                var to = Day(Q(request, "toDate"));
                var paid = store.Rows(table, ("SchoolId", Q(request, "schoolId")))
                    .Where(r => Day(Store.Text(r, "ReceiptDate")) >= from && Day(Store.Text(r, "ReceiptDate")) <= to);
                return Json(new JsonObject { ["PaidList"] = WithTotalPaid(paid), ["DuesList"] = new JsonArray() });
            }

            string FirmOf(JsonObject due) =>
                Store.Text(store.Rows("feeHeads", ("SchoolId", Store.Text(due, "SchoolId")), ("FeeParticular", Store.Text(due, "FeeParticular"))).FirstOrDefault(), "FirmId");

            List<JsonObject> Dues(string school, string student) =>
                store.Rows("feeDues", ("SchoolId", school), ("StudentId", student))
                    .Where(d => Amount(d, "Balance") > 0)
                    .OrderBy(d => Day(Store.Text(d, "DueDate")))
                    .ToList();

            JsonObject TotalDue(IEnumerable<JsonObject> dues, string firm) =>
                new JsonObject { ["FeeParticular"] = "Total Due", ["Paid"] = "0", ["Balance"] = Money(dues.Sum(d => Amount(d, "Balance"))), ["Remarks"] = firm };

            api.Get(Url + "AdminFee/GetManagementFeeCollList", request => api.AsUser(request, user => Receipts(request, user, "feeReceipts")));

            api.Get(Url + "AdminFee/GetManagementStoreCollList", request => api.AsUser(request, user => Receipts(request, user, "storeReceipts")));

            api.Get(Url + "AdminFee/GetManagementFeeDueList", request => api.AsUser(request, user =>
            {
                if (!Store.Flag(user, "IsAdmin"))
                {
                    return Results.Unauthorized();
                }
                var asOn = Day(Q(request, "toDate"));
                var open = store.Rows("feeDues", ("SchoolId", Q(request, "schoolId")))
                    .Where(d => Day(Store.Text(d, "DueDate")) <= asOn && Amount(d, "Balance") > 0)
                    .ToList();
                var dues = open.GroupBy(d => Store.Text(d, "StudentId"))
                    .Select(g => (JsonNode)new JsonObject
                    {
                        ["ReceiptNo"] = Store.Text(store.Rows("users", ("StudentId", g.Key)).FirstOrDefault(), "StudentName"),
                        ["Amount"] = Money(g.Sum(d => Amount(d, "Balance")))
                    })
                    .ToArray();
                return Json(new JsonObject { ["PaidList"] = new JsonArray(dues), ["DuesList"] = new JsonArray(TotalDue(open, "")) });
            }));

            api.Get(Url + "GPSLogs/GetBus_DeviceId_New", request => api.AsUser(request, user =>
            {
                var device = Store.Text(user, "GpsDeviceId");
                return Results.Text(Q(request, "pwd") == Store.Text(user, "Password") ? device : device + "|ReLogin");
            }));

            IResult OwnFees(HttpRequest request, JsonObject user)
            {
                var school = Q(request, "schoolId");
                var student = Q(request, "studentId");
                if (Store.Text(user, "StudentId") != student)
                {
                    return Results.Unauthorized();
                }
                var dues = Dues(school, student).Select(d => { var due = Store.Copy(d, "SchoolId", "StudentId"); due["Remarks"] = FirmOf(d); return due; }).ToList();
                var rows = dues.Select(d => (JsonNode)d).ToList();
                rows.AddRange(dues.GroupBy(d => Store.Text(d, "Remarks")).Select(firm => TotalDue(firm, firm.Key)));
                rows.Add(TotalDue(dues, ""));
                var receipts = store.Rows("feeReceipts", ("SchoolId", school), ("StudentId", student));
                return Json(new JsonObject { ["PaidList"] = WithTotalPaid(receipts), ["DuesList"] = new JsonArray(rows.ToArray()) });
            }

            api.Get(Url + "Fee/GetFeePaidDues", request => api.AsUser(request, user => OwnFees(request, user)));

            api.Get(Url + "Fee/GetFeePaidDues_New", request => api.AsUser(request, user => OwnFees(request, user)));

            api.Get(Url + "FeeOnline/GetFeeFirms", request => api.AsUser(request, user =>
                Store.Text(user, "StudentId") != Q(request, "student_id") ? Results.Unauthorized()
                : List(store.Rows("feeFirms", ("SchoolId", Q(request, "schoolId"))).Select(f => Store.Copy(f, "SchoolId")))));

            api.Post(Direct + "FeeOnline", (request, body) => api.AsUser(request, user =>
            {
                if (Store.Text(user, "StudentId") != Store.Text(body, "student_Id"))
                {
                    return Results.Unauthorized();
                }
                var id = store.NextId("PaymentId", "onlinePayments");
                var saved = Store.Copy(body);
                saved["PaymentId"] = id;
                saved["Status"] = "Pending";
                saved["tDate"] = SchoolRoutes.Now;
                store.Table("onlinePayments").Add(saved);
                api.Log.WriteLine($"[payment] request {id}: student {Store.Text(body, "student_Id")} pays {Store.Text(body, "amount")} by {Store.Text(body, "gateway")} to {Store.Text(body, "upi_id")}");
                body["result"] = "success~" + id;
                return Json(body);
            }));

            api.Get(Url + "FeeOnline/GetPaymentCompleted", request => api.AsUser(request, user =>
            {
                var payment = store.Rows("onlinePayments", ("PaymentId", Q(request, "payment_id")), ("student_Id", Store.Text(user, "StudentId"))).FirstOrDefault();
                if (payment == null || Store.Text(payment, "Status") != "Pending")
                {
                    return Results.NotFound();
                }
                var status = Q(request, "transaction_status");
                payment["Status"] = status;
                payment["transaction_Ref"] = Q(request, "transaction_Ref");
                payment["transaction_Id"] = Q(request, "transaction_Id");
                payment["responseCode"] = Q(request, "responseCode");
                api.Log.WriteLine($"[payment] request {Store.Text(payment, "PaymentId")}: {status}");
                if (status.Equals("success", StringComparison.OrdinalIgnoreCase))
                {
                    Receive(payment, user);
                }
                return Results.Text("1");
            }));

            void Receive(JsonObject payment, JsonObject user)
            {
                var upi = Store.Text(payment, "upi_id");
                var firm = Store.Text(store.Rows("feeFirms", ("SchoolId", Store.Text(payment, "SchoolId"))).FirstOrDefault(f => Store.Text(f, "FirmCaption") == Encrypt(upi)), "Id");
                var payIds = Store.Text(payment, "pay_ids").Split(',', StringSplitOptions.RemoveEmptyEntries);
                var left = Amount(payment, "amount");
                var particulars = new JsonArray();
                foreach (var due in Dues(Store.Text(payment, "SchoolId"), Store.Text(payment, "student_Id"))
                    .Where(d => payIds.Length > 0 ? payIds.Contains(Store.Text(d, "PayId")) : FirmOf(d) == firm))
                {
                    var part = Math.Min(left, Amount(due, "Balance"));
                    if (part <= 0)
                    {
                        break;
                    }
                    due["Paid"] = Money(Amount(due, "Paid") + part);
                    due["Balance"] = Money(Amount(due, "Balance") - part);
                    left -= part;
                    particulars.Add(new JsonObject { ["FeeParticular"] = Store.Text(due, "FeeParticular"), ["DueDate"] = Store.Text(due, "DueDate"), ["Paid"] = Money(part) });
                }
                store.Table("feeReceipts").Add(new JsonObject
                {
                    ["SchoolId"] = Store.Number(payment, "SchoolId"),
                    ["ReceiptNo"] = "OP-" + Store.Text(payment, "PaymentId"),
                    ["ReceiptDate"] = DateTime.Today.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture),
                    ["Amount"] = Money(Amount(payment, "amount") - left),
                    ["ModeofPayment"] = Store.Text(payment, "gateway"),
                    ["ReceivedFrom"] = Store.Text(user, "StudentName"),
                    ["StudentId"] = Store.Number(payment, "student_Id"),
                    ["PaidParticulars"] = particulars
                });
            }

            IEnumerable<JsonObject> Buses(HttpRequest request, JsonObject user) =>
                store.Rows("buses", ("SchoolId", Q(request, "schoolId")), ("CampusId", Store.Text(user, "CampusId")));

            JsonObject State(JsonObject bus) => store.Rows("vehicleStates", ("DeviceId", Store.Text(bus, "DeviceId"))).FirstOrDefault();

            List<JsonObject> Log(JsonObject bus) =>
                store.Rows("gpsLogs", ("DeviceId", Store.Text(bus, "DeviceId")))
                    .Where(l => started.AddSeconds(Store.Number(l, "At")) <= DateTime.Now)
                    .OrderBy(l => Store.Number(l, "At"))
                    .ToList();

            string Position(JsonObject log, params string[] rest) => string.Join(",", new[] { Store.Text(log, "Lat"), Store.Text(log, "Lng") }.Concat(rest));

            string Logged(JsonObject log) => started.AddSeconds(Store.Number(log, "At")).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);

            string Trail(JsonObject bus, int count) =>
                string.Join("~", Log(bus).TakeLast(count).Select(l =>
                    Position(l, Store.Text(bus, "Device"), Store.Text(bus, "Driver"), Logged(l), Store.Text(l, "Speed") + " km/h")));

            api.Get(Url + "GPSLogs/GetBusLog", request => api.AsUser(request, user =>
            {
                var bus = store.Rows("buses", ("SchoolId", Q(request, "schoolId")), ("DeviceId", Q(request, "gpsId"))).FirstOrDefault();
                var last = bus == null ? null : Log(bus).LastOrDefault();
                return Results.Text(last == null ? "" : Position(last, Store.Text(bus, "Device"), Store.Text(bus, "VehicleNo"),
                    Store.Flag(State(bus), "StartStop") ? "online" : "offline", Store.Text(bus, "Contact")));
            }));

            api.Get(Url + "GPSLogs/GetBuses_Staff", request => api.AsUser(request, user =>
                Results.Text(string.Join("`", Buses(request, user).Select(b => Store.Text(b, "BusId") + "~" + Store.Text(b, "Device"))))));

            api.Get(Url + "GPSLogs/GetBusLog_Staff", request => api.AsUser(request, user =>
            {
                var gpsId = Q(request, "gpsId");
                var buses = Buses(request, user).Where(b => gpsId == "" || Store.Text(b, "BusId") == gpsId);
                return Results.Text(string.Join("~", buses.Select(b => Trail(b, gpsId == "" ? 1 : 5)).Where(t => t != "")));
            }));

            api.Get(Url + "GPSLogs/GetDevices", request => api.AsUser(request, user =>
                List(Buses(request, user).Select(b => new JsonObject
                {
                    ["SchoolId"] = Store.Number(b, "SchoolId"),
                    ["DeviceId"] = Store.Text(b, "DeviceId"),
                    ["Device"] = Store.Text(b, "Device") + " (" + Store.Text(b, "VehicleNo") + ")",
                    ["StartStop"] = Store.Flag(State(b), "StartStop"),
                    ["Status"] = Store.Text(State(b), "Status"),
                    ["tDate"] = Store.Text(State(b), "tDate"),
                    ["Contact"] = Store.Text(b, "Contact")
                }))));

            api.Post(Direct + "GPSLogs", (request, body) => api.AsUser(request, user =>
            {
                var school = Store.Text(body, "result");
                foreach (var device in (body["DeviceList"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                {
                    var bus = store.Rows("buses", ("SchoolId", school), ("DeviceId", Store.Text(device, "DeviceId")), ("CampusId", Store.Text(user, "CampusId"))).FirstOrDefault();
                    if (bus == null)
                    {
                        continue;
                    }
                    var state = State(bus);
                    if (state != null && Store.Flag(state, "StartStop") == Store.Flag(device, "StartStop"))
                    {
                        continue;
                    }
                    if (state == null)
                    {
                        state = new JsonObject { ["SchoolId"] = Store.Number(bus, "SchoolId"), ["DeviceId"] = Store.Text(bus, "DeviceId") };
                        store.Table("vehicleStates").Add(state);
                    }
                    state["StartStop"] = Store.Flag(device, "StartStop");
                    state["Status"] = Store.Flag(device, "StartStop") ? "Started" : "Stopped";
                    state["tDate"] = SchoolRoutes.Now;
                    api.Log.WriteLine($"[bus] {Store.Text(bus, "Device")} {Store.Text(state, "Status").ToLowerInvariant()} by {Store.Text(user, "StudentName")}");
                }
                return Json(new JsonObject { ["result"] = "success" });
            }));
        }

        static decimal Amount(JsonObject row, string field) =>
            decimal.TryParse(Store.Text(row, field), NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) ? amount : 0;

        static string Money(decimal amount) => amount.ToString(CultureInfo.InvariantCulture);

        static string Encrypt(string upiId) => Convert.ToBase64String(Encoding.UTF8.GetBytes(upiId));
    }
}
