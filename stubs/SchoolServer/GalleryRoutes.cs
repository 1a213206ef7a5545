// Stand-in for the school's backend: the photo, video, bulk SMS and visitor form paths.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;
using static SchoolServer.Api;

namespace SchoolServer
{
    public static class GalleryRoutes
    {
        public static void Map(Api api)
        {
            var store = api.Store;

            api.Get(Url + "VideoGallery/GetVideosList", request => api.AsUser(request, user =>
                List(store.Rows("videos", ("OrgId", Q(request, "OrgId")), ("CampusId", Q(request, "CampusId"))))));

            api.Get(Url + "PhotoTypes/GetPhotoTypesList", request => api.AsUser(request, user =>
                List(store.Rows("photoTypes", ("OrgId", Q(request, "OrgId")), ("CampusId", Q(request, "CampusId"))))));

            api.Post(Url + "PhotoTypes", (request, type) => api.AsUser(request, user =>
            {
                type["PhotoTypeId"] = store.NextId("PhotoTypeId", "photoTypes");
                store.Table("photoTypes").Add(Store.Copy(type, "result"));
                type["result"] = "success";
                return Json(type);
            }));

            api.Get(Url + "PhotoGallery/GetPhotosList", request => api.AsUser(request, user =>
                List(store.Rows("photoGallery", ("OrgId", Q(request, "OrgId")), ("CampusId", Q(request, "CampusId")), ("PhotoTypeId", Q(request, "PhotoTypeId"))))));

            api.Post(Url + "PhotoGallery", (request, photos) => api.AsUser(request, user =>
            {
                var saved = 0;
                foreach (var slot in new[] { "", "2", "3", "4", "5" })
                {
                    var data = Store.Text(photos, "filedata" + slot);
                    photos["filedata" + slot] = null;
                    if (data == "")
                    {
                        continue;
                    }
                    var id = store.NextId("PhotoId", "photoGallery");
                    var file = Store.Text(photos, "FileName" + slot);
                    var path = api.SaveFile(request, $"{Store.Text(photos, "OrgId")}-{Store.Text(photos, "PhotoTypeId")}-{id}{Path.GetExtension(file)}", data);
                    store.Table("photoGallery").Add(new JsonObject
                    {
                        ["PhotoId"] = id,
                        ["OrgId"] = Store.Number(photos, "OrgId"),
                        ["CampusId"] = Store.Number(photos, "CampusId"),
                        ["PhotoTypeId"] = Store.Number(photos, "PhotoTypeId"),
                        ["PhotoCaption"] = file,
                        ["Path_Large"] = path,
                        ["Path_Small"] = path,
                        ["SlNo"] = id,
                        ["EntryDate"] = DateTime.Now.ToString("s", CultureInfo.InvariantCulture)
                    });
                    saved++;
                }
                photos["result"] = saved > 0 ? "success" : "No photo picked";
                return Json(photos);
            }));

            api.Get(Sms + "SendSMS/GetSMSBalance", request => api.AsUser(request, user =>
            {
                var account = store.Rows("smsAccounts", ("Agency_ID", Q(request, "Agency_ID"))).FirstOrDefault();
                return Json(JsonValue.Create($"{Store.Number(account, "TextCredits")}|{Store.Number(account, "VoiceCredits")}"));
            }));

            api.Get(Sms + "RegistrationAPI/getSender_IDsOfUser", request => api.AsUser(request, user =>
                List(store.Rows("senderIds", ("Emp_ID", Q(request, "Emp_ID"))))));

            api.Get(Sms + "SendSMS/GetSMSDetailsNew", request => api.AsUser(request, user =>
            {
                var mobiles = Q(request, "file").Split(',', StringSplitOptions.RemoveEmptyEntries);
                var message = Q(request, "message");
                var sender = Q(request, "senderID");
                var account = store.Rows("smsAccounts", ("Agency_ID", Store.Text(user, "Agency_ID"))).FirstOrDefault();
                var credits = mobiles.Length * Math.Max(1, (message.Length + 159) / 160);
                if (mobiles.Length == 0 || message.Trim() == "")
                {
                    return Results.Text("No mobile numbers or message to send");
                }
                if (!store.Rows("senderIds", ("Emp_ID", Store.Text(user, "Emp_ID")), ("SenderID", sender)).Any())
                {
                    return Results.Text("Sender Id " + sender + " is not registered for you");
                }
                if (Store.Number(account, "TextCredits") < credits)
                {
                    return Results.Text("Insufficient Text SMS credits");
                }
                account["TextCredits"] = Store.Number(account, "TextCredits") - credits;
                var later = DateTime.TryParse(Q(request, "sctime"), out var at) && at > DateTime.Now.AddMinutes(1);
                at = later ? at : DateTime.Now;
                var scheduled = later ? "scheduled for " + at.ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture) + " " : "";
                store.Table("sms").Add(new JsonObject
                {
                    ["Emp_ID"] = Store.Number(user, "Emp_ID"),
                    ["SenderID"] = sender,
                    ["Message"] = message,
                    ["Mobiles"] = string.Join(",", mobiles),
                    ["Language"] = Q(request, "lang"),
                    ["SendAt"] = at.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)
                });
                api.Log.WriteLine($"[sms] {scheduled}from {sender} to {string.Join(",", mobiles)}: {message}");
                return Results.Text($"Transaction Successful: {mobiles.Length} SMS {(later ? "scheduled" : "sent")}, {credits} credits used");
            }));

            IResult SaveForm(HttpRequest request, JsonObject form, string table) => api.AsVisitor(request, () =>
            {
                if (!store.Rows("schools", ("SchoolId", Store.Text(form, "SchoolId"))).Any())
                {
                    form["result"] = "School not found";
                    return Json(form);
                }
                var row = Store.Copy(form, "result");
                row["EntryDate"] = SchoolRoutes.Now;
                store.Table(table).Add(row);
                api.Log.WriteLine($"[{table}] " + row.ToJsonString());
                form["result"] = "success";
                return Json(form);
            });

            api.Post(Direct + "ApplyAdmission", (request, form) => SaveForm(request, form, "admissionEnquiries"));

            api.Post(Direct + "Alumni", (request, form) => SaveForm(request, form, "alumni"));

            api.Post(Direct + "InviteFriend", (request, form) => SaveForm(request, form, "invitations"));
        }
    }
}
