// Stand-in for the school's backend: the attendance, leave, calendar, time table, exam and marks paths.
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
    public static class AttendanceRoutes
    {
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        static string Text(DateTime day, string format) => day.ToString(format, Invariant);

        static DateTime Date(string text) =>
            DateTime.TryParse(text, Invariant, DateTimeStyles.None, out var date) ? date.Date : DateTime.MinValue;

        static string[] Csv(JsonObject row, string field) => Store.Text(row, field).Split(',');

        static string Mark(JsonObject entry, int studentId, string column)
        {
            var index = Array.IndexOf(Csv(entry, "student_Ids"), studentId.ToString());
            var marks = Csv(entry, column);
            return index < 0 || index >= marks.Length ? null : marks[index];
        }

        static IEnumerable<JsonObject> Taught(Store store, JsonObject user, HttpRequest request)
        {
            var taught = store.Rows("staffClasses", ("Emp_ID", Store.Text(user, "StudentId"))).Select(t => Store.Number(t, "LthreeID")).ToList();
            return SchoolRoutes.Sections(store, request).Where(s => Store.Flag(user, "IsAdmin") || taught.Contains(Store.Number(s, "LthreeID")));
        }

        static IEnumerable<JsonObject> Pupils(Store store, string schoolId, int campusId, int classId, int sectionId) =>
            store.Rows("users", ("SchoolId", schoolId), ("ClassId", classId), ("LFourId", sectionId))
                .Where(u => Store.Flag(u, "IsStudent") && (campusId == 0 || Store.Number(u, "CampusId") == campusId))
                .OrderBy(u => Store.Number(u, "RollNo"));

        static JsonObject Entry(Store store, string schoolId, int campusId, int classId, int sectionId, DateTime day) =>
            store.Rows("attendance", ("SchoolId", schoolId), ("CampusId", campusId), ("cls_id", classId), ("LFourID", sectionId), ("tdate", Text(day, "yyyy/MM/dd"))).FirstOrDefault();

        static string Name(Store store, JsonObject row) =>
            store.Rows("subjects", ("cls_id", Store.Text(row, "cls_id")), ("GroupId", Store.Text(row, "GroupId"))).Select(s => Store.Text(s, "Group_name")).FirstOrDefault() ?? "";

        static string Half(double days) => days.ToString("0.#", Invariant);

        static byte[] Pdf(IEnumerable<string> lines)
        {
            var text = "BT /F1 12 Tf 50 800 Td 18 TL " + string.Concat(lines.Select(l => "(" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") ' ")) + "ET";
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                $"<< /Length {text.Length} >>\nstream\n{text}\nendstream"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append($"{o:D10} 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        public static void Map(Api api)
        {
            var store = api.Store;

            api.Get(Direct + "Attendance/GetClassAttendanceListNew", request => api.AsUser(request, user =>
            {
                var day = Day(Q(request, "attendanceDate").Replace('|', '/'));
                return List(Taught(store, user, request).Select(s =>
                {
                    var campus = Store.Number(s, "CampusId");
                    var pupils = Pupils(store, Q(request, "schoolId"), campus, Store.Number(s, "cls_id"), Store.Number(s, "LthreeID")).ToList();
                    var entry = Entry(store, Q(request, "schoolId"), campus, Store.Number(s, "cls_id"), Store.Number(s, "LthreeID"), day);
                    var present = entry == null ? 0 : pupils.Count(p => Mark(entry, Store.Number(p, "StudentId"), "col1") == "P" && Mark(entry, Store.Number(p, "StudentId"), "col2") == "P");
                    return new JsonObject
                    {
                        ["Month"] = Store.Text(s, "Class") + " - " + Store.Text(s, "Section"),
                        ["WorkingDays"] = pupils.Count.ToString(),
                        ["PresentDays"] = entry == null ? "" : present.ToString(),
                        ["AbsentDays"] = entry == null ? "" : (pupils.Count - present).ToString(),
                        ["HoliDays"] = $"{campus},{N(request, "sessionId")},{N(request, "courseCategoryId")},{Text(day, "yyyy/MM/dd")},{Store.Number(s, "cls_id")},{Store.Number(s, "LthreeID")}"
                    };
                }));
            }));

            api.Get(Url + "Attendance/GetAttStudentListNew", request => api.AsUser(request, user =>
            {
                var day = Day(Q(request, "attendanceDate").Replace('|', '/'));
                var entry = Entry(store, Q(request, "schoolId"), N(request, "campusId"), N(request, "classId"), N(request, "level4Id"), day);
                return List(Pupils(store, Q(request, "schoolId"), N(request, "campusId"), N(request, "classId"), N(request, "level4Id")).Select(p => new JsonObject
                {
                    ["StudentId"] = Store.Number(p, "StudentId"),
                    ["StudentName"] = Store.Text(p, "StudentName"),
                    ["AdmissionNo"] = Store.Text(p, "AdmissionNo"),
                    ["RollNo"] = Store.Text(p, "RollNo"),
                    ["ClassId"] = Store.Number(p, "ClassId"),
                    ["LFourId"] = Store.Number(p, "LFourId"),
                    ["HNo"] = entry == null ? "P" : Mark(entry, Store.Number(p, "StudentId"), "col1") ?? "P",
                    ["City"] = entry == null ? "P" : Mark(entry, Store.Number(p, "StudentId"), "col2") ?? "P"
                }));
            }));

            api.Post(Direct + "AttApp", (request, data) => api.AsUser(request, user =>
            {
                var record = data["AttRecord"] as JsonObject;
                var count = Csv(record, "student_Ids").Length;
                if (Csv(record, "col1").Length != count || Csv(record, "col2").Length != count)
                {
                    data["result"] = "The AM and PM columns do not match the students.";
                    return Json(data);
                }
                var schoolId = Store.Text(record, "Rollno");
                var day = Date(Store.Text(record, "tdate"));
                var old = Entry(store, schoolId, Store.Number(record, "CampusId"), Store.Number(record, "cls_id"), Store.Number(record, "LFourID"), day);
                if (old != null)
                {
                    store.Table("attendance").Remove(old);
                }
                store.Table("attendance").Add(new JsonObject
                {
                    ["SchoolId"] = schoolId,
                    ["CampusId"] = Store.Number(record, "CampusId"),
                    ["cls_id"] = Store.Number(record, "cls_id"),
                    ["LFourID"] = Store.Number(record, "LFourID"),
                    ["tdate"] = Text(day, "yyyy/MM/dd"),
                    ["student_Ids"] = Store.Text(record, "student_Ids"),
                    ["col1"] = Store.Text(record, "col1"),
                    ["col2"] = Store.Text(record, "col2")
                });
                data["result"] = "success";
                return Json(data);
            }));

            api.Get(Url + "Attendance/GetAttendanceList", request => api.AsUser(request, user =>
            {
                var id = N(request, "studentId");
                var days = store.Rows("attendance", ("SchoolId", Q(request, "schoolId")), ("CampusId", Q(request, "campusId")), ("cls_id", Q(request, "classId")), ("LFourID", Q(request, "lfourId")))
                    .Where(e => Mark(e, id, "col1") != null)
                    .OrderBy(e => Day(Store.Text(e, "tdate")))
                    .ToList();
                var holidays = store.Rows("calendarDays", ("SchoolId", Q(request, "schoolId"))).Where(c => Store.Text(c, "Category") == "Holiday").Select(c => Day(Store.Text(c, "CDate"))).ToList();
                JsonObject Summary(string month, IEnumerable<JsonObject> entries, int holidayCount)
                {
                    var list = entries.ToList();
                    var present = list.Sum(e => (Mark(e, id, "col1") == "P" ? 0.5 : 0) + (Mark(e, id, "col2") == "P" ? 0.5 : 0));
                    return new JsonObject
                    {
                        ["Month"] = month,
                        ["WorkingDays"] = list.Count.ToString(),
                        ["PresentDays"] = Half(present),
                        ["AbsentDays"] = Half(list.Count - present),
                        ["HoliDays"] = holidayCount.ToString(),
                        ["AbsentsList"] = new JsonArray(list.Where(e => Mark(e, id, "col1") != "P" || Mark(e, id, "col2") != "P").Select(e => (JsonNode)new JsonObject
                        {
                            ["tDate"] = Text(Day(Store.Text(e, "tdate")), "dd/MM/yyyy"),
                            ["Per1"] = Mark(e, id, "col1"),
                            ["Per2"] = Mark(e, id, "col2")
                        }).ToArray())
                    };
                }
                var months = days.GroupBy(e => Text(Day(Store.Text(e, "tdate")), "MMMM yyyy"))
                    .Select(g => Summary(g.Key, g, holidays.Count(h => Text(h, "MMMM yyyy") == g.Key))).ToList();
                months.Add(Summary("Attendance", days, holidays.Count));
                return List(months);
            }));

            api.Get(Url + "SchoolCalendar/GetCalendarList", request => api.AsUser(request, user =>
                List(store.Rows("calendarDays", ("SchoolId", Q(request, "schoolId")))
                    .Where(c => Store.Number(c, "CampusId") == 0 || Store.Number(c, "CampusId") == N(request, "campusId"))
                    .OrderBy(c => Day(Store.Text(c, "CDate")))
                    .Select((c, i) => new JsonObject
                    {
                        ["SlNo"] = i + 1,
                        ["Date"] = Text(Day(Store.Text(c, "CDate")), "dd/MMM/yyyy ddd"),
                        ["Description"] = Store.Text(c, "Description"),
                        ["CDate"] = SchoolRoutes.IsoDate(Store.Text(c, "CDate")),
                        ["Category"] = Store.Text(c, "Category")
                    }))));

            api.Get(Url + "SchoolCalendar/GetTimeTableList", request => api.AsUser(request, user =>
                List(store.Rows("periods", ("SchoolId", Q(request, "schoolId")), ("CampusId", Q(request, "campusId")), ("cls_id", Q(request, "classId")), ("LthreeID", Q(request, "lfourId")))
                    .OrderBy(p => Store.Number(p, "Day_No")).ThenBy(p => Store.Number(p, "Period"))
                    .Select(p => new JsonObject
                    {
                        ["Period"] = Store.Number(p, "Period"),
                        ["Day_No"] = Store.Number(p, "Day_No"),
                        ["Day"] = Store.Text(p, "Day"),
                        ["Subject"] = Name(store, p),
                        ["PTime"] = Store.Text(p, "PTime"),
                        ["Faculty"] = store.Rows("users", ("StudentId", Store.Text(p, "Emp_ID"))).Where(u => !Store.Flag(u, "IsStudent")).Select(u => Store.Text(u, "StudentName")).FirstOrDefault() ?? "",
                        ["Link"] = Store.Text(p, "Link")
                    }))));

            JsonObject Leave(JsonObject row) => new JsonObject
            {
                ["SchoolId"] = Store.Number(row, "SchoolId"),
                ["student_id"] = Store.Number(row, "student_id"),
                ["leave_Id"] = Store.Number(row, "leave_Id"),
                ["leaveFromDate"] = SchoolRoutes.IsoDate(Store.Text(row, "leaveFromDate")),
                ["leaveToDate"] = SchoolRoutes.IsoDate(Store.Text(row, "leaveToDate")),
                ["description"] = Store.Text(row, "description"),
                ["parentName"] = Store.Text(row, "parentName"),
                ["mobileNo"] = Store.Text(row, "mobileNo"),
                ["studentName"] = Store.Text(row, "studentName"),
                ["course"] = Store.Text(row, "course"),
                ["approved"] = Store.Text(row, "approved"),
                ["requestStatus"] = Store.Text(row, "requestStatus"),
                ["requestDate"] = SchoolRoutes.IsoDate(Store.Text(row, "requestDate"))
            };

            api.Post(Direct + "ApplyLeave", (request, leave) => api.AsUser(request, user =>
            {
                var from = Date(Store.Text(leave, "leaveFromDate"));
                var to = Date(Store.Text(leave, "leaveToDate"));
                if (Store.Text(user, "StudentId") != Store.Text(leave, "student_id") || !Store.Flag(user, "IsStudent"))
                {
                    leave["result"] = "Only the student can apply for the student's leave.";
                    return Json(leave);
                }
                if (to < from)
                {
                    leave["result"] = "The leave ends before it begins.";
                    return Json(leave);
                }
                var row = new JsonObject
                {
                    ["SchoolId"] = Store.Number(user, "SchoolId"),
                    ["CampusId"] = Store.Number(user, "CampusId"),
                    ["cls_id"] = Store.Number(user, "ClassId"),
                    ["LFourId"] = Store.Number(user, "LFourId"),
                    ["leave_Id"] = store.NextId("leave_Id", "leaves"),
                    ["student_id"] = Store.Number(user, "StudentId"),
                    ["studentName"] = Store.Text(user, "StudentName"),
                    ["course"] = Store.Text(user, "Class") + " - " + Store.Text(user, "Section"),
                    ["leaveFromDate"] = Text(from, "yyyy/MM/dd"),
                    ["leaveToDate"] = Text(to, "yyyy/MM/dd"),
                    ["description"] = Store.Text(leave, "description"),
                    ["parentName"] = Store.Text(leave, "parentName"),
                    ["mobileNo"] = Store.Text(leave, "mobileNo"),
                    ["approved"] = "Pending",
                    ["requestStatus"] = "",
                    ["requestDate"] = SchoolRoutes.Now
                };
                store.Table("leaves").Add(row);
                var answer = Leave(row);
                answer["result"] = "success";
                return Json(answer);
            }));

            api.Get(Url + "ApplyLeave/GetStudentLeaveList", request => api.AsUser(request, user =>
                List(store.Rows("leaves", ("SchoolId", Q(request, "schoolId")), ("student_id", Q(request, "studentId")))
                    .OrderByDescending(l => Store.Number(l, "leave_Id")).Select(Leave))));

            api.Get(Url + "ApplyLeave/GetLeaveRequestList", request => api.AsUser(request, user =>
            {
                var sections = store.Rows("staffClasses", ("Emp_ID", Math.Abs(N(request, "empId")))).Select(t => Store.Number(t, "LthreeID")).ToList();
                return List(store.Rows("leaves", ("SchoolId", Q(request, "schoolId")), ("approved", "Pending"))
                    .Where(l => sections.Contains(Store.Number(l, "LFourId")) || Store.Flag(user, "IsAdmin") && Store.Number(l, "CampusId") == Store.Number(user, "CampusId"))
                    .OrderBy(l => Store.Number(l, "leave_Id")).Select(Leave));
            }));

            api.Get(Url + "ApplyLeave/GetLeaveApprove", request => api.AsUser(request, user =>
            {
                var leave = store.Rows("leaves", ("SchoolId", Q(request, "schoolId")), ("student_id", Q(request, "studentId")), ("leave_Id", Q(request, "leaveId"))).FirstOrDefault();
                if (leave == null || Store.Flag(user, "IsStudent"))
                {
                    return Results.Text("Leave request not found");
                }
                leave["approved"] = Q(request, "lstatus") == "Y" ? "Approved" : "Rejected";
                leave["requestStatus"] = Q(request, "lreason");
                leave["approvedBy"] = Store.Number(user, "StudentId");
                return Results.Text("success");
            }));

            IEnumerable<JsonObject> Schedule(string schoolId, int examId, int classId) =>
                store.Rows("examSchedules", ("SchoolId", schoolId), ("exam_schedule_id", examId), ("cls_id", classId)).OrderBy(s => Day(Store.Text(s, "Date")));

            IEnumerable<JsonObject> Exams(HttpRequest request, int classId) =>
                store.Rows("exams", ("SchoolId", Q(request, "SchoolId")), ("CampusId", Q(request, "CampusId")))
                    .Where(e => classId == 0 || Schedule(Q(request, "SchoolId"), Store.Number(e, "exam_schedule_id"), classId).Any())
                    .OrderBy(e => Store.Number(e, "exam_schedule_id"));

            api.Get(Url + "Marks/GetExamScheduleList", request => api.AsUser(request, user =>
            {
                var exams = Exams(request, N(request, "ClassId")).ToList();
                var chosen = N(request, "CourseCategoryId") < 0
                    ? exams.FirstOrDefault(e => Store.Number(e, "exam_schedule_id") == -N(request, "CourseCategoryId"))
                    : exams.FirstOrDefault();
                var names = string.Concat(exams.Select(e => Store.Text(e, "exam_name") + "`" + Store.Text(e, "exam_schedule_id") + "^"));
                return List(chosen == null ? new JsonObject[0] : Schedule(Q(request, "SchoolId"), Store.Number(chosen, "exam_schedule_id"), N(request, "ClassId")).Select(s => new JsonObject
                {
                    ["ExamName"] = names,
                    ["Date"] = Text(Day(Store.Text(s, "Date")), "dd/MMM/yyyy ddd"),
                    ["Subject"] = Name(store, s),
                    ["Syllabus"] = Store.Text(s, "Syllabus")
                }));
            }));

            api.Get(Url + "Marks/GetExamsMasterList", request => api.AsUser(request, user =>
                List(Exams(request, 0).Select(e => new JsonObject
                {
                    ["exam_schedule_id"] = Store.Number(e, "exam_schedule_id"),
                    ["exam_name"] = Store.Text(e, "exam_name"),
                    ["TermID"] = Store.Number(e, "TermID")
                }))));

            api.Get(Url + "Marks/GetExamClasses", request => api.AsUser(request, user =>
                List(Taught(store, user, request)
                    .Where(s => Schedule(Q(request, "SchoolId"), N(request, "ExamScheduleId"), Store.Number(s, "cls_id")).Any())
                    .Select(s => new JsonObject
                    {
                        ["cls_id"] = Store.Number(s, "cls_id"),
                        ["LThree"] = Store.Text(s, "Class"),
                        ["LthreeID"] = Store.Number(s, "LthreeID"),
                        ["CategoryName"] = Store.Text(s, "Section")
                    }))));

            IEnumerable<JsonObject> Marks(HttpRequest request, int groupId) =>
                store.Rows("marks", ("SchoolId", Q(request, "SchoolId")), ("exam_schedule_id", N(request, "ExamScheduleId")), ("cls_id", N(request, "ClassId")), ("LFourId", N(request, "Level4Id")), ("GroupId", groupId));

            api.Get(Url + "Marks/GetMarksStatus", request => api.AsUser(request, user =>
            {
                var subjects = store.Rows("staffClasses", ("Emp_ID", Store.Text(user, "StudentId")), ("LthreeID", N(request, "Level4Id"))).Select(t => Store.Number(t, "GroupId")).ToList();
                return List(Schedule(Q(request, "SchoolId"), N(request, "ExamScheduleId"), N(request, "ClassId"))
                    .Where(s => Store.Flag(user, "IsAdmin") || subjects.Contains(Store.Number(s, "GroupId")))
                    .Select(s => new JsonObject
                    {
                        ["SchoolId"] = N(request, "SchoolId"),
                        ["exam_schedule_id"] = N(request, "ExamScheduleId"),
                        ["TermId"] = N(request, "TermId"),
                        ["CampusId"] = N(request, "CampusId"),
                        ["cls_id"] = N(request, "ClassId"),
                        ["Level4Id"] = N(request, "Level4Id"),
                        ["GroupId"] = Store.Number(s, "GroupId"),
                        ["Group_name"] = Name(store, s),
                        ["MaxMarks"] = Store.Number(s, "MaxMarks"),
                        ["MarksGiven"] = Marks(request, Store.Number(s, "GroupId")).Any() ? "Y" : "N",
                        ["EmpId"] = Store.Number(user, "StudentId")
                    }));
            }));

            api.Get(Direct + "Marks/GetMarksStudents", request => api.AsUser(request, user =>
            {
                var given = Marks(request, N(request, "GroupId")).ToList();
                return List(Pupils(store, Q(request, "SchoolId"), N(request, "CampusId"), N(request, "ClassId"), N(request, "Level4Id")).Select(p =>
                {
                    var mark = given.FirstOrDefault(m => Store.Number(m, "StudentId") == Store.Number(p, "StudentId"));
                    return new JsonObject
                    {
                        ["StudentId"] = Store.Number(p, "StudentId"),
                        ["RollNo"] = Store.Text(p, "RollNo"),
                        ["StudentName"] = Store.Text(p, "StudentName"),
                        ["Marks"] = Store.Text(mark, "Marks"),
                        ["IsPresent"] = mark == null || Store.Text(mark, "Present") == "P"
                    };
                }));
            }));

            api.Post(Direct + "Marks", (request, data) => api.AsUser(request, user =>
            {
                var record = data["MarksRecord"] as JsonObject;
                var ids = Store.Text(data, "Stu_Ids").Split(',');
                var presents = Store.Text(data, "Presents").Split(',');
                var marks = Store.Text(data, "Marks").Split(',');
                if (record == null || presents.Length != ids.Length || marks.Length != ids.Length)
                {
                    data["result"] = "The marks do not match the students.";
                    return Json(data);
                }
                var table = store.Table("marks");
                for (int i = 0; i < ids.Length; i++)
                {
                    var key = new (string, object)[] { ("SchoolId", Store.Text(record, "SchoolId")), ("exam_schedule_id", Store.Text(record, "exam_schedule_id")), ("cls_id", Store.Text(record, "cls_id")),
                        ("LFourId", Store.Text(record, "Level4Id")), ("GroupId", Store.Text(record, "GroupId")), ("StudentId", ids[i]) };
                    store.Rows("marks", key).ToList().ForEach(m => table.Remove(m));
                    var row = new JsonObject();
                    foreach (var (field, value) in key)
                    {
                        row[field] = int.Parse(value.ToString(), Invariant);
                    }
                    row["Marks"] = marks[i];
                    row["Present"] = presents[i];
                    table.Add(row);
                }
                data["result"] = "success";
                return Json(data);
            }));

            api.Get(Url + "Marks/GetMarksListNew2", request => api.AsUser(request, user =>
                List(Exams(request, N(request, "classId"))
                    .Where(e => store.Rows("marks", ("exam_schedule_id", Store.Text(e, "exam_schedule_id")), ("StudentId", Q(request, "studentId"))).Any())
                    .Select(e => new JsonObject
                    {
                        ["TemplateName"] = Store.Text(e, "TemplateName"),
                        ["TermName"] = Store.Text(e, "TermName"),
                        ["ExamName"] = Store.Text(e, "exam_name"),
                        ["TemplateId"] = Store.Number(e, "TemplateId"),
                        ["TermId"] = Store.Number(e, "TermID"),
                        ["ExamId"] = Store.Number(e, "exam_schedule_id")
                    }))));

            api.Get(Url + "Marks/GetProgressReport", request => api.AsUser(request, user =>
                Results.Text($"{request.Scheme}://{request.Host}{Url}Marks/ProgressReport/{Q(request, "schoolId")}-{Q(request, "studentId")}-{Q(request, "examId")}.pdf")));

            api.Get(Url + "Marks/ProgressReport/{file}", request =>
            {
                var key = request.RouteValues["file"].ToString().Replace(".pdf", "").Split('-');
                var student = store.Rows("users", ("SchoolId", key[0]), ("StudentId", key[1])).FirstOrDefault(u => Store.Flag(u, "IsStudent"));
                var exam = store.Rows("exams", ("SchoolId", key[0]), ("exam_schedule_id", key[2])).FirstOrDefault();
                if (student == null || exam == null)
                {
                    return Results.NotFound();
                }
                var marks = store.Rows("marks", ("exam_schedule_id", key[2]), ("StudentId", key[1])).ToList();
                var lines = new List<string>
                {
                    store.Rows("schools", ("SchoolId", key[0])).Select(s => Store.Text(s, "Name")).FirstOrDefault() + " - Progress Report",
                    $"{Store.Text(student, "StudentName")}, {Store.Text(student, "Class")} - {Store.Text(student, "Section")}, Roll No {Store.Text(student, "RollNo")}",
                    $"{Store.Text(exam, "exam_name")} ({Store.Text(exam, "TermName")})"
                };
                var total = 0;
                var maximum = 0;
                foreach (var s in Schedule(key[0], Store.Number(exam, "exam_schedule_id"), Store.Number(student, "ClassId")))
                {
                    var mark = marks.FirstOrDefault(m => Store.Text(m, "GroupId") == Store.Text(s, "GroupId"));
                    total += Store.Number(mark, "Marks");
                    maximum += Store.Number(s, "MaxMarks");
                    lines.Add($"{Name(store, s)}: " + (mark == null ? "-" : Store.Text(mark, "Present") == "A" ? "Absent" : $"{Store.Text(mark, "Marks")} / {Store.Text(s, "MaxMarks")}"));
                }
                lines.Add($"Total: {total} / {maximum}");
                return Results.Bytes(Pdf(lines), "application/pdf");
            });
        }
    }
}
