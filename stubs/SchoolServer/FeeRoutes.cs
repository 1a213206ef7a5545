// Stand-in for the school's backend: the fee, payment, collection and bus paths.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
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

            IResult Receipts(HttpRequest request, JsonObject user, string table)
            {
                if (!Store.Flag(user, "IsAdmin") || Store.Text(user, "StudentId") != Q(request, "studentId"))
                {
                    return Results.Unauthorized();
                }
                var from = Day(Q(request, "fromDate"));
                var to = Day(Q(request, "toDate"));
                var paid = store.Rows(table, ("SchoolId", Q(request, "schoolId")))
                    .Where(r => Day(Store.Text(r, "ReceiptDate")) >= from && Day(Store.Text(r, "ReceiptDate")) <= to)
                    .Select(r => (JsonNode)r.DeepClone())
                    .ToList();
                var total = paid.Sum(r => decimal.Parse(Store.Text((JsonObject)r, "Amount"), CultureInfo.InvariantCulture));
                paid.Add(new JsonObject { ["ReceiptNo"] = "Total Paid", ["Amount"] = total.ToString(CultureInfo.InvariantCulture) });
                return Json(new JsonObject { ["PaidList"] = new JsonArray(paid.ToArray()), ["DuesList"] = new JsonArray() });
            }

            api.Get(Url + "AdminFee/GetManagementFeeCollList", request => api.AsUser(request, user => Receipts(request, user, "feeReceipts")));

            api.Get(Url + "AdminFee/GetManagementStoreCollList", request => api.AsUser(request, user => Receipts(request, user, "storeReceipts")));

            api.Get(Url + "AdminFee/GetManagementFeeDueList", request => api.AsUser(request, user =>
            {
                if (!Store.Flag(user, "IsAdmin"))
                {
                    return Results.Unauthorized();
                }
                var asOn = Day(Q(request, "toDate"));
                var dues = store.Rows("feeDues", ("SchoolId", Q(request, "schoolId")))
                    .Where(d => Day(Store.Text(d, "DueDate")) <= asOn)
                    .GroupBy(d => Store.Text(d, "StudentId"))
                    .Select(g => (JsonNode)new JsonObject
                    {
                        ["ReceiptNo"] = Store.Text(store.Rows("users", ("StudentId", g.Key)).FirstOrDefault(), "StudentName"),
                        ["Amount"] = g.Sum(d => decimal.Parse(Store.Text(d, "Balance"), CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture)
                    })
                    .ToArray();
                return Json(new JsonObject { ["PaidList"] = new JsonArray(dues), ["DuesList"] = new JsonArray() });
            }));

            api.Get(Url + "GPSLogs/GetBus_DeviceId_New", request => api.AsUser(request, user =>
            {
                var device = Store.Text(user, "GpsDeviceId");
                return Results.Text(Q(request, "pwd") == Store.Text(user, "Password") ? device : device + "|ReLogin");
            }));
        }
    }
}
