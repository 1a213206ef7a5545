/*
 * Wraps the school server's HTTP API for the app. Each async method builds a request address from
 * one of three base URLs and sends a GET, or a JSON POST, through the shared HttpClient field. It
 * then turns the reply into model objects with Newtonsoft.Json. Before most calls, one of the
 * three connect methods replaces that client with a fresh one carrying a Basic Authorization
 * header built from values in Constants, so a call made without one reuses whichever client was
 * stored last. Failures inside the try blocks are caught and folded into return values (null, an
 * empty list, -1, an empty string, an exception message, or a result text on the posted object)
 * instead of being thrown.
 */
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;

using Xamarin.Forms;
using System.Linq;
using Xamarin.Essentials;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using TeachersApp.Models;
using TeachersApp.Models.About;


namespace TeachersApp
{
    public class RestService : IRestService
    {
        /// <summary>
        /// Used by every request method and replaced whole by the constructors and the connect
        /// methods. A request uses whatever client is stored here when GetAsync or PostAsync is
        /// called, so the connect call has to come first. A request already in flight keeps the
        /// client it started with, even if another call replaces the field meanwhile.
        /// </summary>
        private HttpClient client;
        /// <summary>
        /// Written only by RefreshDataAsync, which resets it to an empty list, then stores the
        /// parsed reply, or null after an exception. The private setter keeps other classes from
        /// replacing it.
        /// </summary>
        public List<TodoItem> Items { get; private set; }

        /// <summary>
        /// Main API base. ServerUrl returns null when SCHOOL_SERVER_URL is unset or empty, and ??
        /// then picks the fixed default. With the variable set to some server value S, this becomes
        /// S/api/.
        /// </summary>
        private string url = ServerUrl("api/") ?? "https://api.schoolhub.example/api/";
        /// <summary>
        /// Second base, under direct/api/ on a configured server. Class attendance, marks students,
        /// the sent-communication lists and many of the JSON saves go here instead of to url.
        /// </summary>
        private string url_direct = ServerUrl("direct/api/") ?? "https://apidirect.schoolhub.example/api/";
        /// <summary>
        /// Base for the SMS gateway calls: sender IDs, SMS balance, Unicode conversion and SMS
        /// sending. The voice, Excel, contact-count and outbox calls in the same region use url
        /// instead.
        /// </summary>
        private string url_sms = ServerUrl("sms/api/") ?? "http://www.smsgateway.example/api/";

        /// <summary>
        /// Builds a base URL from SCHOOL_SERVER_URL. TrimEnd('/') strips any number of trailing
        /// slashes before exactly one is added back. So S, S/ and S// all give S/ followed by path.
        /// The method must be static because instance field initializers cannot call instance
        /// members.
        /// </summary>
        static string ServerUrl(string path)
        {
            var server = Environment.GetEnvironmentVariable("SCHOOL_SERVER_URL");
            return string.IsNullOrEmpty(server) ? null : server.TrimEnd('/') + "/" + path;
        }
        /// <summary>
        /// Default constructor. Joins Constants.Username and Constants.Password as user:password,
        /// encodes the UTF-8 bytes in Base64 and sets the result as the Basic Authorization header
        /// on a new client. IsLoginAsync and every other call that skips a connect method sends
        /// whatever header this, or the last connect call, left on the client.
        /// </summary>
        public RestService()
        {
            var auth = string.Format("{0}:{1}", Constants.Username, Constants.Password);
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(auth));
            
            client = new HttpClient();
            // Caps buffered reply bodies at 9,999,999 bytes. A larger reply makes the request fail
            // with an exception, which each caller's catch block turns into its usual failure
            // value.
            client.MaxResponseContentBufferSize = 9999999;
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
        }
        /// <summary>
        /// Same setup with a three-part credential, Username:Password:AgentCode. For example, user
        /// A, password B and code C put the bytes of A:B:C into the header.
        /// </summary>
        public RestService(string Username, string Password, string AgentCode)
        {
            var auth = string.Format("{0}:{1}:{2}", Username, Password, AgentCode);
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(auth));
            
            client = new HttpClient();
            client.MaxResponseContentBufferSize = 9999999;
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
        }
        /// <summary>
        /// Rebuilds the client for a signed-in user. The credential is ECode:Password:0:SchoolId
        /// from Constants.UserInfo, so ECode E1, password P and SchoolId 7 become E1:P:0:7 before
        /// Base64. It also sets Constants.IsLocal to false. Because most methods call this first, a
        /// change to Constants.UserInfo takes effect on the next request.
        /// </summary>
        public void Middle_Internet_Connect()
        {
            var auth = string.Format("{0}:{1}:{2}", Constants.UserInfo.ECode, Constants.UserInfo.Password, "0:" + Constants.UserInfo.SchoolId);
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(auth));
            
            client = new HttpClient();
            client.MaxResponseContentBufferSize = 9999999;
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
            Constants.IsLocal = false;
        }
        /// <summary>
        /// Rebuilds the client for calls made before sign-in. It uses a fixed user name and
        /// password, and a third part made of 99999: followed by Constants.SchoolOrgId. The OTP
        /// check, login-failure check, branch list, no-sign-in pages, about-us list and device
        /// deletion go through it.
        /// </summary>
        public void NoLogin_Internet_Connect()
        {            
            
            var auth = string.Format("{0}:{1}:{2}", "<no-login-user>", "<no-login-password>", "99999:" + Constants.SchoolOrgId);
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(auth));
            
            client = new HttpClient();
            client.MaxResponseContentBufferSize = 9999999;
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
            Constants.IsLocal = false;
        }
        /// <summary>
        /// Builds exactly the same header as Middle_Internet_Connect and also sets
        /// Constants.IsLocal to false. GetNotificationInfoAsync is its only caller in this class.
        /// </summary>
        public void Notification_Internet_Connect()
        {
            var auth = string.Format("{0}:{1}:{2}", Constants.UserInfo.ECode, Constants.UserInfo.Password, "0:" + Constants.UserInfo.SchoolId);
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(auth));
            
            client = new HttpClient();
            client.MaxResponseContentBufferSize = 9999999;
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
            Constants.IsLocal = false;
        }

        #region User
        /// <summary>
        /// Checks sign-in by sending a GET to Student/ with whatever client is current, usually the
        /// one a constructor built from the credentials being tested. Returns the parsed User on a
        /// success status. Returns null on any other status, and null after an exception, whose
        /// message is copied into Constants.ErrorMessage for the caller to show.
        /// </summary>
        public async Task<User> IsLoginAsync()
        {
            User CC = null;
            // The text passed to string.Format has no {0} placeholder, so the extra argument is
            // ignored and the address is just the concatenation. The Uri is built before the try,
            // so a malformed address throws to the caller rather than reaching the catch.
            Uri uri1 = new Uri(string.Format(url + "Student/", string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                // A non-success status skips parsing, so CC keeps its starting null.
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<User>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception ex)
            {
                Constants.ErrorMessage = ex.Message;
            }
            return CC;
        }

        /// <summary>
        /// Fetches a class's attendance list from the direct base. The list starts empty and stays
        /// empty on a non-success status. It becomes null after an exception, including invalid
        /// JSON, or when the body is the JSON literal null. Callers can therefore tell a failed
        /// call (null) from a refused one (empty).
        /// </summary>
        public async Task<List<AttendanceBO>> GetClassAttendanceListAsync(int schoolId, int sessionId, int campusId, int courseCategoryId, DateTime attendanceDate, string attType)
        {
            Middle_Internet_Connect();
            List<AttendanceBO> CC = new List<AttendanceBO>();
            // The date text uses literal vertical bars, giving a four-digit year, then two-digit
            // month and day, each joined by |. Because | is not a custom-format specifier, the
            // text does not depend on the device culture. attType is appended as given.
            Uri uri1 = new Uri(string.Format(url_direct + "Attendance/GetClassAttendanceListNew?schoolId=" + schoolId + "&sessionId=" + sessionId + "&campusId=" + campusId + "&courseCategoryId=" + courseCategoryId + "&attendanceDate=" + attendanceDate.ToString("yyyy|MM|dd") + "&attType=" + attType, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<AttendanceBO>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Asks whether the school uses OTP, under the no-login credentials. The Remarks value is
        /// sent as two literal single quotes. false comes back both for a non-success status and
        /// after an exception, so the caller sees the same value as a server answer of false.
        /// </summary>
        public async Task<bool> GetIsOTPAsync(int schoolId)
        {
            NoLogin_Internet_Connect();
            bool CC = false;
            Uri uri1 = new Uri(string.Format(url + "Student/GetIsOTP?schoolId=" + schoolId.ToString() + "&Remarks=''", string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    // The body must be a JSON boolean. Anything else throws here and is turned
                    // into false by the catch.
                    CC = JsonConvert.DeserializeObject<bool>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = false;
            }
            return CC;
        }
        /// <summary>
        /// Sends the typed user name, password and campus to GetLoginFailStatus. Each goes through
        /// WebUtility.UrlEncode, so a name like a b&amp;c travels as a+b%26c and cannot split the
        /// query. Returns the decoded JSON string, an empty string on a non-success status, or the
        /// exception message in the same return value as a server reply.
        /// </summary>
        public async Task<string> GetLoginFailStatusAsync(int schoolId, string UserName, string Password, string Campus)
        {
            NoLogin_Internet_Connect();
            string CC = "";
            Uri uri1 = new Uri(string.Format(url + "Student/GetLoginFailStatus?schoolId=" + schoolId.ToString() + "&UserName=" + WebUtility.UrlEncode(UserName) + "&Password=" + WebUtility.UrlEncode(Password) + "&Campus=" + WebUtility.UrlEncode(Campus), string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<string>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception ex)
            {
                CC = ex.Message;
            }
            return CC;
        }

        /// <summary>
        /// Lists a school's branches before sign-in. The result is empty on a non-success status,
        /// and null after an exception or a null body.
        /// </summary>
        public async Task<List<BranchBO>> GetBranchListAsync(int schoolId)
        {
            NoLogin_Internet_Connect();
            List<BranchBO> CC = new List<BranchBO>();
            Uri uri1 = new Uri(string.Format(url + "Branch/GetBranchList?schoolId=" + schoolId.ToString(), string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<BranchBO>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Loads the students for an attendance sheet. It uses the main base rather than the direct
        /// one used by GetClassAttendanceListAsync, but the same year|MM|dd date text. The ids are
        /// appended as integers in the order the endpoint expects.
        /// </summary>
        public async Task<List<StudentBO>> GetAttStudentListAsync(int schoolId, DateTime attendanceDate, int classId, int level4Id, int campusId, int sessionId)
        {
            Middle_Internet_Connect();
            List<StudentBO> CC = new List<StudentBO>();
            Uri uri1 = new Uri(string.Format(url + "Attendance/GetAttStudentListNew?schoolId=" + schoolId.ToString() + "&attendanceDate=" + attendanceDate.ToString("yyyy|MM|dd") + "&classId=" + classId + "&level4Id=" + level4Id + "&campusId=" + campusId + "&sessionId=" + sessionId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<StudentBO>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Sends an attendance entry through a GET query. InsertRecord is appended through its
        /// ToString(), so the server receives whatever text that method produces, or the type name
        /// if Attn_Entry does not override it. A successful body of exactly 1 becomes a readable
        /// message. Any other successful body, including 1 inside quotes or with whitespace, is
        /// returned unchanged.
        /// </summary>
        public async Task<string> Attendance_InsertAsync(Attn_Entry InsertRecord)
        {
            Middle_Internet_Connect();            
            Uri uri1 = new Uri(string.Format(url + "Attendance/Insert_Update_Attn_Entry?InsertRecord=" + InsertRecord, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    var rt = await response.Content.ReadAsStringAsync();
                    if (rt == "1")
                    {
                        rt = "Attendance Data Saved";
                    }
                    return rt;
                }
                // A non-success status and an exception both give this same text, so the caller
                // cannot tell them apart.
                return "Data not saved";
            }
            catch (Exception)
            {
                return "Data not saved";
            }
        }
        /// <summary>
        /// Posts the attendance data as JSON to the AttApp endpoint on the direct base. Success is
        /// judged only by the reply text containing the lowercase word success; the status code is
        /// not examined. The reply is then parsed into a new Attendance_Data that replaces the
        /// caller's object. Otherwise the caller's own object is returned with result set.
        /// </summary>
        public async Task<Attendance_Data> SaveAttendanceAsync(Attendance_Data order)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url_direct + "AttApp", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                // The body can be read a second time on the next line because HttpClient buffers
                // the whole reply by default, so both reads return the same text.
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<Attendance_Data>(r1);
                }
                else
                {
                    order.result = "Attendance data not saved.";
                }
            }
            catch (Exception ex)
            {
                // The exception text is stored on the object being returned, so callers read the
                // outcome from result rather than from a thrown exception.
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }

        /// <summary>
        /// Calendar entries for one student's class. level4Id is sent under the query name lfourId,
        /// and sessionId and campusId appear before classId in the query.
        /// </summary>
        public async Task<List<SchoolCalendarBO>> GetSchoolCalendarListAsync(int studentId, int schoolId, int classId, int level4Id, int campusId, int sessionId)
        {
            Middle_Internet_Connect();
            List<SchoolCalendarBO> CC = new List<SchoolCalendarBO>();
            Uri uri1 = new Uri(string.Format(url + "SchoolCalendar/GetCalendarList?studentId=" + studentId + "&schoolId=" + schoolId + "&sessionId=" + sessionId + "&campusId=" + campusId + "&classId=" + classId + "&lfourId=" + level4Id, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<SchoolCalendarBO>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Same query shape as the calendar call, sent to GetTimeTableList. Timetable rows come
        /// back with the same empty-on-status, null-on-exception convention.
        /// </summary>
        public async Task<List<TimeTableBO>> GetTimeTableListAsync(int studentId, int schoolId, int classId, int level4Id, int campusId, int sessionId)
        {
            Middle_Internet_Connect();
            List<TimeTableBO> CC = new List<TimeTableBO>();
            Uri uri1 = new Uri(string.Format(url + "SchoolCalendar/GetTimeTableList?studentId=" + studentId + "&schoolId=" + schoolId + "&sessionId=" + sessionId + "&campusId=" + campusId + "&classId=" + classId + "&lfourId=" + level4Id, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<TimeTableBO>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        #endregion
        #region Order API Call
        /// <summary>
        /// Product groups for a rate. This call and GetItemsAsync refresh the signed-in client
        /// first; the order-view calls after them do not.
        /// </summary>
        public async Task<List<Product_Group>> GetItemGroupsAsync(int Rate_Id)
        {
            Middle_Internet_Connect();
            List<Product_Group> CC = new List<Product_Group>();
            Uri uri1 = new Uri(string.Format(url + "OrdersAPI/GetItemsGroup?Rate_ID=" + Rate_Id, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<Product_Group>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Items for Rate_ID from OrdersAPI, parsed into Product_Item rows.
        /// </summary>
        public async Task<List<Product_Item>> GetItemsAsync(int Rate_ID)
        {
            Middle_Internet_Connect();
            List<Product_Item> CC = new List<Product_Item>();
            Uri uri1 = new Uri(string.Format(url + "OrdersAPI/GetItems?Rate_ID=" + Rate_ID, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<Product_Item>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Order lines for one transaction. No connect method runs first, so the request carries
        /// whatever Authorization header the current client holds from a constructor or the last
        /// connect call.
        /// </summary>
        public async Task<List<OrderItem>> GetOrderItemsAsync(int Trans_Id)
        {
            List<OrderItem> CC = new List<OrderItem>();
            Uri uri1 = new Uri(string.Format(url + "OrderViewAPI/getOrdersInfo?Trans_Id=" + Trans_Id, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<OrderItem>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Orders for an agent. It also relies on the existing client and returns an empty list on
        /// a non-success status, or null after an exception.
        /// </summary>
        public async Task<List<Orders>> GetOrdersAsync(int Agent_ID)
        {
            List<Orders> CC = new List<Orders>();
            Uri uri1 = new Uri(string.Format(url + "OrderViewAPI/GetOrders?Agent_ID=" + Agent_ID, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<Orders>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Deletes an order and returns the number the server sends back. Convert.ToInt32 needs the
        /// body to be plain digits: a body of 3 gives 3, while "3" with quotes or any other text
        /// throws FormatException. Like a non-success status, that yields -1.
        /// </summary>
        public async Task<int> DeleteOrderAsync(int Trans_Id)
        {
            // Trans_Id.ToString() is passed to string.Format but fills no placeholder, so the
            // address is the plain concatenation.
            Uri uri1 = new Uri(string.Format(url + "OrderViewAPI/deleteOrders?Trans_Id=" + Trans_Id, Trans_Id.ToString()));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return Convert.ToInt32(await response.Content.ReadAsStringAsync());
                }
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion
        #region ATM Closing Stock API Call
        /// <summary>
        /// ATM closing-stock lines for one transaction, read from AtmViewAPI into the same
        /// OrderItem type that order lines use.
        /// </summary>
        public async Task<List<OrderItem>> GetATMClosingStockItemsAsync(int Trans_Id)
        {
            List<OrderItem> CC = new List<OrderItem>();
            Uri uri1 = new Uri(string.Format(url + "AtmViewAPI/getATMClosingStockItems?Trans_Id=" + Trans_Id, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<OrderItem>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// ATM closing-stock headers for an agent, parsed as Orders. No connect method runs first.
        /// </summary>
        public async Task<List<Orders>> GetATMClosingStocksAsync(int Agent_ID)
        {
            List<Orders> CC = new List<Orders>();
            Uri uri1 = new Uri(string.Format(url + "AtmViewAPI/GetAtmOrders?Agent_ID=" + Agent_ID, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<Orders>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Same delete contract as DeleteOrderAsync, sent to AtmViewAPI. It returns the parsed
        /// integer on success, and -1 on a non-success status or any parse or transport failure.
        /// </summary>
        public async Task<int> DeleteATMClosingStockAsync(int Trans_Id)
        {
            Uri uri1 = new Uri(string.Format(url + "AtmViewAPI/deleteOrders?Trans_Id=" + Trans_Id, Trans_Id.ToString()));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return Convert.ToInt32(await response.Content.ReadAsStringAsync());
                }
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion
        #region Other API Calls
        /// <summary>
        /// Reads video metadata from the public Vimeo API, which answers with a JSON array; only
        /// its first element is kept. An empty array makes CC1[0] throw
        /// ArgumentOutOfRangeException, which the catch turns into null. A non-success status or a
        /// null body leaves the new, empty Vimeo in place. The request still carries the current
        /// client's Authorization header.
        /// </summary>
        public async Task<Vimeo> GetVimeoAsync(string VideoId)
        {
            Vimeo CC = new Vimeo();
            Uri uri1 = new Uri(string.Format("http://vimeo.com/api/v2/video/" + VideoId + ".json", string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    List<Vimeo> CC1 = JsonConvert.DeserializeObject<List<Vimeo>>(await response.Content.ReadAsStringAsync());
                    if (CC1 != null)
                    {
                        CC = CC1[0];
                    }
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            if (CC == null)
            {
                return null;
            }
            return CC;
        }
        /// <summary>
        /// Agency settings. A non-success status returns the blank Settings created at the start.
        /// An exception or a null body returns null.
        /// </summary>
        public async Task<Settings> GetSettingsAsync(int Agency_ID)
        {
            Settings CC = new Settings();
            Uri uri1 = new Uri(string.Format(url + "Settings/getSettings?Agency_ID=" + Agency_ID, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<Settings>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            if (CC == null)
            {
                return null;
            }
            return CC;
        }                
        /// <summary>
        /// Dues for one agent. The server replies with a list, and only its first entry is
        /// returned. A null list, an empty list or an exception all give null. A non-success status
        /// leaves the initial empty list, which also ends in null.
        /// </summary>
        public async Task<AgentDues> GetAgentDuesAsync(int Agent_ID)
        {
            List<AgentDues> CC = new List<AgentDues>();
            Uri uri1 = new Uri(string.Format(url + "AtmViewAPI/getAgentDues?Agent_ID=" + Agent_ID, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<AgentDues>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            if (CC == null)
            {
                return null;
            }
            else
            {
                if (CC.Count > 0)
                {
                    return CC[0];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Reloads the to-do list with a fixed myId of 1, stores it in Items and returns it. Items
        /// is cleared to a new empty list first, so a non-success status leaves it empty rather
        /// than holding the previous items. An exception sets it to null.
        /// </summary>
        public async Task<List<TodoItem>> RefreshDataAsync()
        {
            Items = new List<TodoItem>();

            Uri uri = new Uri(string.Format(url + "TodoAPI/GetTodoItems?myId=1", string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    Items = JsonConvert.DeserializeObject<List<TodoItem>>(content);
                }
            }
            catch (Exception)
            {
                Items = null;
            }

            return Items;
        }
        #endregion
        #region SettingsApp Api Call
        /// <summary>
        /// SMS campaigns in an employee's outbox, read from getOutBox2 after refreshing the
        /// signed-in client.
        /// </summary>
        public async Task<List<SMS_Campaign>> GetSMS_CampaignAsync(int Emp_ID)
        {
            Middle_Internet_Connect();
            List<SMS_Campaign> CC = new List<SMS_Campaign>();
            Uri uri1 = new Uri(string.Format(url + "OutBoxAPI/getOutBox2?Emp_ID=" + Emp_ID, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<SMS_Campaign>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Campaigns already sent for Emp_ID, from getSendList, in the same SMS_Campaign shape as
        /// the outbox.
        /// </summary>
        public async Task<List<SMS_Campaign>> GetSMS_CampaignSentAsync(int Emp_ID)
        {
            Middle_Internet_Connect();
            List<SMS_Campaign> CC = new List<SMS_Campaign>();
            Uri uri1 = new Uri(string.Format(url + "OutBoxAPI/getSendList?Emp_ID=" + Emp_ID, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<SMS_Campaign>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Rows for one campaign from getCampaignList, in the SMS_Campaign shape. CampaignID is the
        /// only filter.
        /// </summary>
        public async Task<List<SMS_Campaign>> GetSMS_CampaignMobilesAsync(int CampaignID)
        {
            Middle_Internet_Connect();
            List<SMS_Campaign> CC = new List<SMS_Campaign>();
            Uri uri1 = new Uri(string.Format(url + "OutBoxAPI/getCampaignList?CampaignID=" + CampaignID, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<SMS_Campaign>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Sender IDs for an employee, read from the SMS gateway base rather than the main API.
        /// </summary>
        public async Task<List<SenderIDs>> GetSenderIdsAsync(int Emp_ID)
        {
            Middle_Internet_Connect();
            List<SenderIDs> CC = new List<SenderIDs>();
            Uri uri1 = new Uri(string.Format(url_sms + "RegistrationAPI/getSender_IDsOfUser?Emp_ID=" + Emp_ID, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<SenderIDs>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Countries for an agency, from Settings/getCountries.
        /// </summary>
        public async Task<List<Country>> GetCountriesAsync(int Agency_ID)
        {
            Middle_Internet_Connect();
            List<Country> CC = new List<Country>();
            Uri uri1 = new Uri(string.Format(url + "Settings/getCountries?Agency_ID=" + Agency_ID, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<Country>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Contact categories for an employee. Each parsed row's Status is rebuilt from its User_ID
        /// before the list is returned.
        /// </summary>
        public async Task<List<ContactCategories>> GetContactCategoriesAsync(int Emp_ID)
        {
            Middle_Internet_Connect();
            List<ContactCategories> CC = new List<ContactCategories>();
            Uri uri1 = new Uri(string.Format(url + "ContactCategoriesAPI/getCC?Emp_ID=" + Emp_ID, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<ContactCategories>>(await response.Content.ReadAsStringAsync());
                    // Overwrites any Status the server sent; User_ID 12 shows as No of Contacts:
                    // 12. A body of null makes this loop throw NullReferenceException, and the
                    // catch then returns null.
                    foreach (ContactCategories item in CC)
                    {
                        item.Status = "No of Contacts: " + item.User_ID;
                    }
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        #endregion
        #region Marks Entry
        /// <summary>
        /// Exam categories for a course category, campus and school.
        /// </summary>
        public async Task<List<exam_schedule_master>> GetExamsCategoriesAsync(int CourseCategoryId, int CampusId, int SchoolId)
        {
            Middle_Internet_Connect();
            List<exam_schedule_master> CC = new List<exam_schedule_master>();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetExamsCategoriesList?CourseCategoryId=" + CourseCategoryId + "&CampusId=" + CampusId + "&SchoolId=" + SchoolId , string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<exam_schedule_master>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Exam master rows for the same three filters. The endpoint differs, but the result type
        /// is the same exam_schedule_master.
        /// </summary>
        public async Task<List<exam_schedule_master>> GetExamsMasterAsync(int CourseCategoryId, int CampusId, int SchoolId)
        {
            Middle_Internet_Connect();
            List<exam_schedule_master> CC = new List<exam_schedule_master>();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetExamsMasterList?CourseCategoryId=" + CourseCategoryId + "&CampusId=" + CampusId + "&SchoolId=" + SchoolId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<exam_schedule_master>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Terms for a course category in a session of a school.
        /// </summary>
        public async Task<List<e_Term_Master>> GetTermsAsync(int CourseCategoryId, int SessionId, int SchoolId)
        {
            Middle_Internet_Connect();
            List<e_Term_Master> CC = new List<e_Term_Master>();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetTerms?CourseCategoryId=" + CourseCategoryId + "&SessionId=" + SessionId + "&SchoolId=" + SchoolId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<e_Term_Master>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Classes returned by GetExamClasses for one exam schedule, employee, term and campus.
        /// </summary>
        public async Task<List<ClassIds>> GetExamClassesAsync(int ExamScheduleId, int EmpId, int TermId, int CampusId, int SchoolId)
        {
            Middle_Internet_Connect();
            List<ClassIds> CC = new List<ClassIds>();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetExamClasses?ExamScheduleId=" + ExamScheduleId + "&EmpId=" + EmpId + "&TermId=" + TermId + "&CampusId=" + CampusId + "&SchoolId=" + SchoolId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<ClassIds>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Marks entry status rows. MarksGiven is appended without encoding, so an &amp; or #
        /// inside it would be read by the server as a new parameter or a fragment.
        /// </summary>
        public async Task<List<e_exam_marks_entry_status>> GetMarksStatusAsync(int ExamScheduleId, int EmpId, int TermId, int CampusId, int ClassId, int Level4Id, string MarksGiven ,int SchoolId)
        {
            Middle_Internet_Connect();
            List<e_exam_marks_entry_status> CC = new List<e_exam_marks_entry_status>();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetMarksStatus?ExamScheduleId=" + ExamScheduleId + "&EmpId=" + EmpId + "&TermId=" + TermId + "&CampusId=" + CampusId + "&ClassId=" + ClassId + "&Level4Id=" + Level4Id + "&MarksGiven=" + MarksGiven + "&SchoolId=" + SchoolId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<e_exam_marks_entry_status>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Grade structure rows for one grade id.
        /// </summary>
        public async Task<List<e_Grade_structure>> GetGradesAsync(int GradeId)
        {
            Middle_Internet_Connect();
            List<e_Grade_structure> CC = new List<e_Grade_structure>();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetGrade?GradeId=" + GradeId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<e_Grade_structure>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Students for marks entry, fetched from the direct base. The ten filters run from exam
        /// schedule and class down through group, sub-group and sub-sub-group, then campus, term,
        /// session and school.
        /// </summary>
        public async Task<List<e_StudentMarkEntry>> GetMarksStudentsAsync(int ExamScheduleId, int ClassId, int Level4Id, int GroupId, int SubGroupId, int SubSubGroupId , int CampusId, int TermId ,int SessionId, int SchoolId)
        {
            Middle_Internet_Connect();
            List<e_StudentMarkEntry> CC = new List<e_StudentMarkEntry>();
            Uri uri1 = new Uri(string.Format(url_direct + "Marks/GetMarksStudents?ExamScheduleId=" + ExamScheduleId + "&ClassId=" + ClassId + "&Level4Id=" + Level4Id + "&GroupId=" + GroupId + "&SubGroupId=" + SubGroupId + "&SubSubGroupId=" + SubSubGroupId + "&CampusId=" + CampusId + "&TermId=" + TermId + "&SessionId=" + SessionId + "&SchoolId=" + SchoolId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<e_StudentMarkEntry>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Saves marks through a GET query. InsertRecord goes in through its ToString(), and the
        /// Stu_Ids, Presents and Marks strings are appended unencoded, so their contents must
        /// already be valid inside a query. A successful body of exactly 1 becomes a readable
        /// message, other successful bodies pass through unchanged, and every failure gives Data
        /// not saved.
        /// </summary>
        public async Task<string> MarksInsertAsync(e_exam_marks_entry_status InsertRecord, string Stu_Ids, string Presents, string Marks)
        {
            Middle_Internet_Connect();            
            Uri uri1 = new Uri(string.Format(url + "Marks/Marks_Insert?InsertRecord=" + InsertRecord + "&Stu_Ids=" + Stu_Ids + "&Presents=" + Presents + "&Marks=" + Marks, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    var rt = await response.Content.ReadAsStringAsync();
                    if (rt == "1")
                    {
                        rt = "Marks Data Saved";
                    }
                    return rt;
                }
                return "Data not saved";
            }
            catch (Exception)
            {
                return "Data not saved";
            }
        }
        /// <summary>
        /// Posts Marks_Data as JSON to the direct Marks endpoint. The same lowercase success-text
        /// rule as SaveAttendanceAsync decides between returning the server's object and flagging
        /// the caller's object through result.
        /// </summary>
        public async Task<Marks_Data> SaveMarksAsync(Marks_Data order)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url_direct + "Marks", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<Marks_Data>(r1);
                }
                else
                {
                    order.result = "Marks data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        #endregion
        #region Student App Api
        /// <summary>
        /// Leave requests for an employee in one category of a school.
        /// </summary>
        public async Task<List<apply_leave>> GetLeaveRequestsAsync(int SchoolId, int EmpId, int CategoryId)
        {
            Middle_Internet_Connect();
            List<apply_leave> CC = new List<apply_leave>();
            Uri uri1 = new Uri(string.Format(url + "ApplyLeave/GetLeaveRequestList?schoolId=" + SchoolId + "&empId=" + EmpId + "&categoryId=" + CategoryId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<apply_leave>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Leave records of one student for one category. They use the same apply_leave type as the
        /// employee view.
        /// </summary>
        public async Task<List<apply_leave>> GetStudentLeavesAsync(int SchoolId, int StudentId, int CategoryId)
        {
            Middle_Internet_Connect();
            List<apply_leave> CC = new List<apply_leave>();
            Uri uri1 = new Uri(string.Format(url + "ApplyLeave/GetStudentLeaveList?schoolId=" + SchoolId + "&studentId=" + StudentId + "&categoryId=" + CategoryId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<apply_leave>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Exam schedule for a student's class. Course category, campus, session, class, student
        /// and LFourId each go under their own query key.
        /// </summary>
        public async Task<List<ExamSchedule>> GetExamScheduleAsync(int SchoolId, int CampusId, int StudentId, int CourseCategoryId, int SessionId, int ClassId, int LFourId)
        {
            Middle_Internet_Connect();
            List<ExamSchedule> CC = new List<ExamSchedule>();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetExamScheduleList?SchoolId=" + SchoolId + "&CourseCategoryId=" + CourseCategoryId + "&CampusId=" + CampusId + "&SessionId=" + SessionId + "&ClassId=" + ClassId + "&StudentId=" + StudentId + "&LFourId=" + LFourId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<ExamSchedule>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Subjects from GetSubjectsList2. The query carries course category, session, school,
        /// class, campus and student.
        /// </summary>
        public async Task<List<e_subject_group>> GetSubjectsAsync(int SchoolId, int CampusId, int StudentId, int CourseCategoryId, int SessionId, int ClassId, int LFourId)
        {
            Middle_Internet_Connect();
            List<e_subject_group> CC = new List<e_subject_group>();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetSubjectsList2?CourseCategoryId=" + CourseCategoryId + "&SessionId=" + SessionId + "&SchoolId=" + SchoolId + "&ClassId=" + ClassId + "&CampusId=" + CampusId + "&StudentId=" + StudentId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<e_subject_group>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Classes returned for a staff member on a campus, from Communication/GetStaffClassList.
        /// </summary>
        public async Task<List<ClassIds>> GetHomeWorkClassAsync(int SchoolId, int EmpId, int CampusId)
        {
            Middle_Internet_Connect();
            List<ClassIds> CC = new List<ClassIds>();
            Uri uri1 = new Uri(string.Format(url + "Communication/GetStaffClassList?schoolId=" + SchoolId + "&empId=" + EmpId + "&campusId=" + CampusId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<ClassIds>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Class-section rows for a staff member. The filters match the class list; only the
        /// endpoint differs.
        /// </summary>
        public async Task<List<ClassIds>> GetHomeWorkClassSectionAsync(int SchoolId, int EmpId, int CampusId)
        {
            Middle_Internet_Connect();
            List<ClassIds> CC = new List<ClassIds>();
            Uri uri1 = new Uri(string.Format(url + "Communication/GetStaffClassSectionList?schoolId=" + SchoolId + "&empId=" + EmpId + "&campusId=" + CampusId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<ClassIds>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Sections of one class on a campus in a session.
        /// </summary>
        public async Task<List<ClassIds>> GetClassSectionAsync(int SchoolId, int ClassId, int CampusId, int SessionId)
        {
            Middle_Internet_Connect();
            List<ClassIds> CC = new List<ClassIds>();
            Uri uri1 = new Uri(string.Format(url + "Communication/GetClassSectionList?schoolId=" + SchoolId + "&classId=" + ClassId + "&campusId=" + CampusId + "&sessionId=" + SessionId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<ClassIds>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Class-section rows from the Approve variant of the staff class-section endpoint, with
        /// the same three filters.
        /// </summary>
        public async Task<List<ClassIds>> GetHomeWorkClassSectionApproveAsync(int SchoolId, int EmpId, int CampusId)
        {
            Middle_Internet_Connect();
            List<ClassIds> CC = new List<ClassIds>();
            Uri uri1 = new Uri(string.Format(url + "Communication/GetStaffClassSectionApproveList?schoolId=" + SchoolId + "&empId=" + EmpId + "&campusId=" + CampusId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<ClassIds>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Student list filtered by admission flags, gender, residence, transport, class ids and
        /// LFourId. The string filters are appended unencoded, so a value containing &amp; or #
        /// would be read by the server as a new parameter or a fragment. Results follow the usual
        /// empty-or-null convention.
        /// </summary>
        public async Task<List<AdmissionReport>> GetHomeWorkStudentsAsync(int SchoolId, int SessionId, int CampusId, string AdmissionType, string Gender, string IsDayScholar, string IsResidential, string IsTransport, string AdmTypes, string ClassIds, int LFourId, string OrderBy)
        {
            Middle_Internet_Connect();
            List<AdmissionReport> CC = new List<AdmissionReport>();
            Uri uri1 = new Uri(string.Format(url + "Communication/GetStudentsList?SchoolId=" + SchoolId + "&SessionId=" + SessionId + "&CampusId=" + CampusId + "&AdmissionType=" + AdmissionType + "&Gender=" + Gender + "&IsDayScholar=" + IsDayScholar + "&IsResidential=" + IsResidential + "&IsTransport=" + IsTransport + "&AdmTypes=" + AdmTypes + "&ClassIds=" + ClassIds + "&LFourId=" + LFourId + "&OrderBy=" + OrderBy, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<AdmissionReport>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Same filters as GetHomeWorkStudentsAsync, sent to GetStudentsFastList and parsed into
        /// StudentReport rows instead of AdmissionReport.
        /// </summary>
        public async Task<List<StudentReport>> GetHomeWorkStudentsFastAsync(int SchoolId, int SessionId, int CampusId, string AdmissionType, string Gender, string IsDayScholar, string IsResidential, string IsTransport, string AdmTypes, string ClassIds, int LFourId, string OrderBy)
        {
            Middle_Internet_Connect();
            List<StudentReport> CC = new List<StudentReport>();
            Uri uri1 = new Uri(string.Format(url + "Communication/GetStudentsFastList?SchoolId=" + SchoolId + "&SessionId=" + SessionId + "&CampusId=" + CampusId + "&AdmissionType=" + AdmissionType + "&Gender=" + Gender + "&IsDayScholar=" + IsDayScholar + "&IsResidential=" + IsResidential + "&IsTransport=" + IsTransport + "&AdmTypes=" + AdmTypes + "&ClassIds=" + ClassIds + "&LFourId=" + LFourId + "&OrderBy=" + OrderBy, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<StudentReport>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// The fast student list narrowed by CommunicationId, which is added as the last query
        /// parameter.
        /// </summary>
        public async Task<List<StudentReport>> GetHomeWorkStudentsByCommIdAsync(int SchoolId, int SessionId, int CampusId, string AdmissionType, string Gender, string IsDayScholar, string IsResidential, string IsTransport, string AdmTypes, string ClassIds, int LFourId, string OrderBy, int CommunicationId)
        {
            Middle_Internet_Connect();
            List<StudentReport> CC = new List<StudentReport>();
            Uri uri1 = new Uri(string.Format(url + "Communication/GetStudentsFastListByCommId?SchoolId=" + SchoolId + "&SessionId=" + SessionId + "&CampusId=" + CampusId + "&AdmissionType=" + AdmissionType + "&Gender=" + Gender + "&IsDayScholar=" + IsDayScholar + "&IsResidential=" + IsResidential + "&IsTransport=" + IsTransport + "&AdmTypes=" + AdmTypes + "&ClassIds=" + ClassIds + "&LFourId=" + LFourId + "&OrderBy=" + OrderBy + "&CommunicationId=" + CommunicationId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<StudentReport>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Learn-view rows for one student and one communication. The message key is always sent
        /// with an empty value.
        /// </summary>
        public async Task<List<StudentReport>> GetLearnViewsByStudentIdAsync(int SchoolId, int StudentId, int CommunicationId)
        {
            Middle_Internet_Connect();
            List<StudentReport> CC = new List<StudentReport>();
            Uri uri1 = new Uri(string.Format(url + "Communication/GetStudentLearnViewList?SchoolId=" + SchoolId + "&StudentId=" + StudentId + "&CommunicationId=" + CommunicationId + "&message=", string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<StudentReport>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Posts a Communications object to the main Communication endpoint. A reply containing
        /// success replaces the object; otherwise the caller's object comes back with result set.
        /// </summary>
        public async Task<Communications> SaveHomeWorkAsync(Communications order)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "Communication", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<Communications>(r1);
                }
                else
                {
                    order.result = "Home work data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Posts an eCommunications record to the direct eCommunication endpoint with the lowercase
        /// success check.
        /// </summary>
        public async Task<eCommunications> SaveeCommunicationAsync(eCommunications order)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url_direct + "eCommunication", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<eCommunications>(r1);
                }
                else
                {
                    order.result = "eCommunication data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Sends the same payload type to eCommunicationStudent. Its failure text matches
        /// SaveeCommunicationAsync, so the result message alone does not show which call failed.
        /// </summary>
        public async Task<eCommunications> SaveeCommunicationStudentAsync(eCommunications order)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url_direct + "eCommunicationStudent", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<eCommunications>(r1);
                }
                else
                {
                    order.result = "eCommunication data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Posts to eCommunicationStatus. This method and the two above it differ only in the
        /// endpoint path.
        /// </summary>
        public async Task<eCommunications> SaveeCommunicationStatusAsync(eCommunications order)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url_direct + "eCommunicationStatus", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<eCommunications>(r1);
                }
                else
                {
                    order.result = "eCommunication data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Uploads a student photo as JSON to the main StudentPhoto endpoint. No connect method
        /// runs first, so it relies on the last credentials set.
        /// </summary>
        public async Task<StudentPhoto> SaveStudentPhotoAsync(StudentPhoto order)
        {            
            Uri uri1 = new Uri(string.Format(url + "StudentPhoto", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<StudentPhoto>(r1);
                }
                else
                {
                    order.result = "Student photo not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Posts a leave application to direct ApplyLeave. Like the saves that follow, it runs
        /// without a connect call first.
        /// </summary>
        public async Task<apply_leave> SaveApplyLeaveAsync(apply_leave order)
        {
            Uri uri1 = new Uri(string.Format(url_direct + "ApplyLeave", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<apply_leave>(r1);
                }
                else
                {
                    order.result = "Apply Leave data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Posts an online payment record to direct FeeOnline with the lowercase success check and
        /// no connect call.
        /// </summary>
        public async Task<online_payment> SaveOnlinePayAsync(online_payment order)
        {
            Uri uri1 = new Uri(string.Format(url_direct + "FeeOnline", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<online_payment>(r1);
                }
                else
                {
                    order.result = "Apply Leave data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Posts an admission application to direct ApplyAdmission. It returns either the server's
        /// parsed copy or the caller's object with result set.
        /// </summary>
        public async Task<ApplyAdm> SaveApplyAdmissionAsync(ApplyAdm order)
        {
            Uri uri1 = new Uri(string.Format(url_direct + "ApplyAdmission", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<ApplyAdm>(r1);
                }
                else
                {
                    order.result = "Apply Admission data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Posts an Alumni object to direct Alumni. As with the other saves, the returned object is
        /// either the server's copy or the caller's with result filled.
        /// </summary>
        public async Task<Alumni> SaveApplyAlumniAsync(Alumni order)
        {
            Uri uri1 = new Uri(string.Format(url_direct + "Alumni", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<Alumni>(r1);
                }
                else
                {
                    order.result = "Apply Alumni data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Posts an InviteFriend object to direct InviteFriend with the same replace-or-flag
        /// outcome.
        /// </summary>
        public async Task<InviteFriend> SaveInviteFriendAsync(InviteFriend order)
        {
            Uri uri1 = new Uri(string.Format(url_direct + "InviteFriend", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<InviteFriend>(r1);
                }
                else
                {
                    order.result = "Invite Friend data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Posts a Contact object to direct ContactUs. An exception leaves ERROR and its message in
        /// result.
        /// </summary>
        public async Task<Contact> SaveContactUsAsync(Contact order)
        {
            Uri uri1 = new Uri(string.Format(url_direct + "ContactUs", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<Contact>(r1);
                }
                else
                {
                    order.result = "Contact Us data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Posts a GPS_Devices record to direct GPSLogs. It returns the server's parsed copy, or
        /// the same object with result filled.
        /// </summary>
        public async Task<GPS_Devices> SaveVehicleStatusAsync(GPS_Devices order)
        {
            Uri uri1 = new Uri(string.Format(url_direct + "GPSLogs", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<GPS_Devices>(r1);
                }
                else
                {
                    order.result = "Buses data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Communications sent by an employee on a campus, parsed as z_from_school. No connect
        /// method runs first.
        /// </summary>
        public async Task<List<z_from_school>> GetHomeWorkSentListAsync(int EmpId, int CampusId)
        {
            List<z_from_school> CC = new List<z_from_school>();
            Uri uri1 = new Uri(string.Format(url + "Communication/GetCommSentList?CampusId=" + CampusId + "&EmpId=" + EmpId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<z_from_school>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Message categories for a school.
        /// </summary>
        public async Task<List<eCommunicationCategory>> GetMessageCategoryListAsync(int SchoolId)
        {
            Middle_Internet_Connect();
            List<eCommunicationCategory> CC = new List<eCommunicationCategory>();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetMessageCategoryList?schoolId=" + SchoolId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<eCommunicationCategory>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Message categories for one student in a school.
        /// </summary>
        public async Task<List<eCommunicationCategory>> GetStudentCategoryListAsync(int SchoolId, int StudentId)
        {
            Middle_Internet_Connect();
            List<eCommunicationCategory> CC = new List<eCommunicationCategory>();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetStudentCategoryList?schoolId=" + SchoolId + "&studentId=" + StudentId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<eCommunicationCategory>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Learn items for a student, narrowed by category, campus, class and subject.
        /// </summary>
        public async Task<List<eCommunications>> GetLearnListAsync(int SchoolId, int StudentId, int CategoryId,int CampusId, int ClassId, int SubjectId)
        {
            Middle_Internet_Connect();
            List<eCommunications> CC = new List<eCommunications>();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetLearnList?schoolId=" + SchoolId + "&studentId=" + StudentId + "&categoryId=" + CategoryId + "&CampusId=" + CampusId + "&ClassId=" + ClassId + "&SubjectId=" + SubjectId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<eCommunications>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Fee firms for online payment of one student. The remarks key is sent with an empty
        /// value.
        /// </summary>
        public async Task<List<FeeFirms>> GetOnlineUPIAsync(int SchoolId, int StudentId, string Remarks)
        {
            Middle_Internet_Connect();
            List<FeeFirms> CC = new List<FeeFirms>();
            Uri uri1 = new Uri(string.Format(url + "FeeOnline/GetFeeFirms?schoolId=" + SchoolId + "&student_id=" + StudentId + "&remarks=", string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<FeeFirms>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Messages of one category for a student, with no date in the query.
        /// </summary>
        public async Task<List<eCommunications>> GetMessageListAsync(int SchoolId, int StudentId, int CategoryId)
        {
            Middle_Internet_Connect();
            List<eCommunications> CC = new List<eCommunications>();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetMessageList?schoolId=" + SchoolId + "&studentId=" + StudentId + "&categoryId=" + CategoryId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<eCommunications>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Messages for a student with a tdate value formatted as year/month/day and 24-hour time.
        /// In a custom format, / and : stand for the current culture's date and time separators, so
        /// the text can differ between devices.
        /// </summary>
        public async Task<List<eCommunications>> GetMessageList2Async(int SchoolId, int StudentId, int CategoryId,DateTime CommDate)
        {
            Middle_Internet_Connect();
            List<eCommunications> CC = new List<eCommunications>();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetMessageList2?schoolId=" + SchoolId + "&studentId=" + StudentId + "&categoryId=" + CategoryId + "&tdate=" + CommDate.ToString("yyyy/MM/dd HH:mm:ss"), string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<eCommunications>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Same query as GetMessageList2Async, sent to GetMessageList3.
        /// </summary>
        public async Task<List<eCommunications>> GetMessageList3Async(int SchoolId, int StudentId, int CategoryId, DateTime CommDate)
        {
            Middle_Internet_Connect();
            List<eCommunications> CC = new List<eCommunications>();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetMessageList3?schoolId=" + SchoolId + "&studentId=" + StudentId + "&categoryId=" + CategoryId + "&tdate=" + CommDate.ToString("yyyy/MM/dd HH:mm:ss"), string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<eCommunications>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Adds communication_id after the dated message query and reads from GetMessageList4.
        /// </summary>
        public async Task<List<eCommunications>> GetMessageList4Async(int SchoolId, int StudentId, int CategoryId, DateTime CommDate, int CommunicationId)
        {
            Middle_Internet_Connect();
            List<eCommunications> CC = new List<eCommunications>();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetMessageList4?schoolId=" + SchoolId + "&studentId=" + StudentId + "&categoryId=" + CategoryId + "&tdate=" + CommDate.ToString("yyyy/MM/dd HH:mm:ss") + "&communication_id=" + CommunicationId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<eCommunications>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Staff list for a school. SectionId goes out under the name level4Id, and remarks is two
        /// literal single quotes.
        /// </summary>
        public async Task<List<StudentReport>> GetStaffListAsync(int SchoolId, int SessionId, int CampusId, int ClassId, int SectionId)
        {
            Middle_Internet_Connect();
            List<StudentReport> CC = new List<StudentReport>();
            Uri uri1 = new Uri(string.Format(url + "StaffAttendance/GetStaffList?schoolId=" + SchoolId + "&classId=" + ClassId + "&level4Id=" + SectionId + "&campusId=" + CampusId + "&sessionId=" + SessionId + "&remarks=''", string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<StudentReport>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Scheduled live sessions for a student's class and section. The status text is appended
        /// as given.
        /// </summary>
        public async Task<List<eCommunications>> GetLiveScheduleListAsync(int SchoolId, int StudentId, int CategoryId, int CampusId, int ClassId,int SectionId, string status)
        {
            Middle_Internet_Connect();
            List<eCommunications> CC = new List<eCommunications>();
            Uri uri1 = new Uri(string.Format(url + "LiveClass/GetLiveSchedulesList?schoolId=" + SchoolId + "&studentId=" + StudentId + "&categoryId=" + CategoryId + "&CampusId=" + CampusId + "&ClassId=" + ClassId + "&SectionId=" + SectionId + "&status=" + status, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<eCommunications>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Starts a live channel and returns the server's integer. Double quotes are removed before
        /// parsing, so a JSON string body "17" becomes 17. A non-numeric body throws
        /// FormatException and, like a non-success status, gives -1.
        /// </summary>
        public async Task<int> LiveClassStartAsync(int SchoolId, int EmpId, int CampusId, int Schedule_Id, int ChannelId, string ChannelCode)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "LiveClass/GetLiveChannelStart?schoolId=" + SchoolId + "&empId=" + EmpId + "&campusId=" + CampusId + "&schedule_Id=" + Schedule_Id + "&channelId=" + ChannelId + "&channelCode=" + ChannelCode, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return Convert.ToInt32((await response.Content.ReadAsStringAsync()).Replace("\"", ""));
                }
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// Creates a live schedule. Both times use the culture-dependent yyyy/MM/dd HH:mm:ss text.
        /// Subject and Remarks are URL-encoded while LiveType is sent unencoded under chat_type.
        /// The reply is parsed as in LiveClassStartAsync.
        /// </summary>
        public async Task<int> LiveScheduleSaveAsync(int SchoolId, int EmpId, int CampusId, int ClassId, DateTime ScheduleFrom, DateTime ScheduleTo, string Subject, string LiveType, string Remarks)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "LiveClass/GetLiveScheduleSave?schoolId=" + SchoolId + "&empId=" + EmpId + "&campusId=" + CampusId + "&classId=" + ClassId + "&schedule_from=" + ScheduleFrom.ToString("yyyy/MM/dd HH:mm:ss") + "&schedule_to=" + ScheduleTo.ToString("yyyy/MM/dd HH:mm:ss") + "&subject=" + WebUtility.UrlEncode(Subject) + "&chat_type=" + LiveType + "&remarks=" + WebUtility.UrlEncode(Remarks), string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return Convert.ToInt32((await response.Content.ReadAsStringAsync()).Replace("\"", ""));
                }
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// Edits a schedule with the same fields as LiveScheduleSaveAsync, plus schedule_id at the
        /// end of the query.
        /// </summary>
        public async Task<int> LiveScheduleEditAsync(int SchoolId, int EmpId, int CampusId, int ClassId, DateTime ScheduleFrom, DateTime ScheduleTo, string Subject, string LiveType, string Remarks, int ScheduleId)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "LiveClass/GetLiveScheduleEdit?schoolId=" + SchoolId + "&empId=" + EmpId + "&campusId=" + CampusId + "&classId=" + ClassId + "&schedule_from=" + ScheduleFrom.ToString("yyyy/MM/dd HH:mm:ss") + "&schedule_to=" + ScheduleTo.ToString("yyyy/MM/dd HH:mm:ss") + "&subject=" + WebUtility.UrlEncode(Subject) + "&chat_type=" + LiveType + "&remarks=" + WebUtility.UrlEncode(Remarks) + "&schedule_id=" + ScheduleId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return Convert.ToInt32((await response.Content.ReadAsStringAsync()).Replace("\"", ""));
                }
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// Stops a live channel. It takes the same parameters and follows the same integer contract
        /// as the start call, against GetLiveChannelStop.
        /// </summary>
        public async Task<int> LiveClassStopAsync(int SchoolId, int EmpId, int CampusId, int Schedule_Id, int ChannelId, string ChannelCode)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "LiveClass/GetLiveChannelStop?schoolId=" + SchoolId + "&empId=" + EmpId + "&campusId=" + CampusId + "&schedule_Id=" + Schedule_Id + "&channelId=" + ChannelId + "&channelCode=" + ChannelCode, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return Convert.ToInt32((await response.Content.ReadAsStringAsync()).Replace("\"", ""));
                }
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// Starts a scheduled session for a student and returns the server's integer, or -1 on
        /// failure. The channelCode query key carries two literal single quotes.
        /// </summary>
        public async Task<int> LiveScheduleStudentStartAsync(int SchoolId, int StudentId, int CampusId, int schedule_Id,int ClassId,int LFourId, string channelCode)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "LiveClass/GetLiveChannelScheduleStart?schoolId=" + SchoolId + "&studentId=" + StudentId + "&campusId=" + CampusId + "&schedule_Id=" + schedule_Id + "&classId=" + ClassId + "&LFourID=" + LFourId + "&channelCode=''", string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return Convert.ToInt32((await response.Content.ReadAsStringAsync()).Replace("\"",""));
                }
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// Channels for an employee on a campus, parsed as ClassIds rows.
        /// </summary>
        public async Task<List<ClassIds>> GetChannelListAsync(int SchoolId, int EmpId, int CampusId)
        {
            Middle_Internet_Connect();
            List<ClassIds> CC = new List<ClassIds>();
            Uri uri1 = new Uri(string.Format(url + "LiveClass/GetChannelList?schoolId=" + SchoolId + "&empId=" + EmpId + "&campusId=" + CampusId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<ClassIds>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Students in a live room for a schedule. RoomName and OrderBy are appended unencoded.
        /// </summary>
        public async Task<List<StudentReport>> GetLiveStudentsAsync(int SchoolId, int CampusId, string OrderBy, string RoomName,int ScheduleId)
        {
            Middle_Internet_Connect();
            List<StudentReport> CC = new List<StudentReport>();
            Uri uri1 = new Uri(string.Format(url + "LiveClass/GetLiveStudentsList?SchoolId=" + SchoolId + "&CampusId=" + CampusId + "&OrderBy=" + OrderBy + "&RoomName=" + RoomName + "&ScheduleId=" + ScheduleId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<StudentReport>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Homework submissions for a communication, using the dated query shape of
        /// GetMessageList4Async.
        /// </summary>
        public async Task<List<eCommunications>> GetHomeWorkSubmitListAsync(int SchoolId, int StudentId, int CategoryId, DateTime CommDate, int CommunicationId)
        {
            Middle_Internet_Connect();
            List<eCommunications> CC = new List<eCommunications>();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetHomeWorkSubmitList?schoolId=" + SchoolId + "&studentId=" + StudentId + "&categoryId=" + CategoryId + "&tdate=" + CommDate.ToString("yyyy/MM/dd HH:mm:ss") + "&communication_id=" + CommunicationId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<eCommunications>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Entries of one communication in a school.
        /// </summary>
        public async Task<List<eCommunications>> GetCommunicationListAsync(int SchoolId, int CommunicationId)
        {
            Middle_Internet_Connect();
            List<eCommunications> CC = new List<eCommunications>();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetCommunicationList?schoolId=" + SchoolId + "&communicationId=" + CommunicationId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<eCommunications>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Students linked to one communication, as eCommunicationView rows.
        /// </summary>
        public async Task<List<eCommunicationView>> GetCommStudentsListAsync(int SchoolId, int CommunicationId)
        {
            Middle_Internet_Connect();
            List<eCommunicationView> CC = new List<eCommunicationView>();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetCommStudentsList?schoolId=" + SchoolId + "&communicationId=" + CommunicationId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<eCommunicationView>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Communications sent by an employee in one category, read from the direct base. The
        /// overload taking a single int reads the email sent list instead.
        /// </summary>
        public async Task<List<eCommunicationView>> GetSentListAsync(int SchoolId, int EmpId, int CategoryId)
        {
            Middle_Internet_Connect();
            List<eCommunicationView> CC = new List<eCommunicationView>();
            Uri uri1 = new Uri(string.Format(url_direct + "eCommunication/GetSentList?schoolId=" + SchoolId + "&empId=" + EmpId + "&categoryId=" + CategoryId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<eCommunicationView>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Rows from GetSentList_NotApprove on the direct base. ClassIds is appended unencoded
        /// after the category.
        /// </summary>
        public async Task<List<eCommunicationView>> GetSentListNotApproveAsync(int SchoolId, int EmpId, int CategoryId, string ClassIds)
        {
            Middle_Internet_Connect();
            List<eCommunicationView> CC = new List<eCommunicationView>();
            Uri uri1 = new Uri(string.Format(url_direct + "eCommunication/GetSentList_NotApprove?schoolId=" + SchoolId + "&empId=" + EmpId + "&categoryId=" + CategoryId + "&classIds=" + ClassIds, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<eCommunicationView>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Reports a finished online payment. The transaction fields are appended without encoding.
        /// The result is the body as read, an empty string on a non-success status, or the
        /// exception message.
        /// </summary>
        public async Task<string> OnlinePaymentUpdateAsync(int SchoolId, int StudentId, int PaymentId, string TransactionNo, string TransactionStatus, string TransactionRef, string TransactionId, string ResponseCode)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "FeeOnline/GetPaymentCompleted?schoolId=" + SchoolId + "&payment_id=" + PaymentId + "&student_id=" + StudentId + "&transaction_no=" + TransactionNo + "&transaction_status=" + TransactionStatus + "&transaction_Ref=" + TransactionRef + "&transaction_Id=" + TransactionId + "&responseCode=" + ResponseCode, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Deletes a communication entry by communication and transaction ids and returns the reply
        /// text.
        /// </summary>
        public async Task<string> eCommDeleteAsync(int SchoolId, int CommunicationId, int Comm_Trans_Id)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetCommunicationIdDel?schoolId=" + SchoolId + "&communication_id=" + CommunicationId + "&comm_trans_id=" + Comm_Trans_Id, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Updates one student's status for a communication. Status is sent as given.
        /// </summary>
        public async Task<string> eCommUpdateStatusAsync(int SchoolId, int StudentId, int CommunicationId, string Status)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetStatus_Update?schoolId=" + SchoolId + "&studentId=" + StudentId + "&communication_id=" + CommunicationId + "&status=" + Status, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Learn status update. It also carries message_Id unencoded and comm_trans_id.
        /// </summary>
        public async Task<string> LearnUpdateStatusAsync(int SchoolId, int StudentId, int CommunicationId, string Status,string message_Id, int comm_trans_id)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetLearnStatus_Update?schoolId=" + SchoolId + "&studentId=" + StudentId + "&communication_id=" + CommunicationId + "&status=" + Status + "&message_Id=" + message_Id + "&comm_trans_id=" + comm_trans_id, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Two-way variant of the status update that adds category_id before communication_id.
        /// </summary>
        public async Task<string> eCommUpdateStatusTwoWayAsync(int SchoolId, int StudentId, int CategoryId, int CommunicationId, string Status)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetStatus_Update_TwoWay?schoolId=" + SchoolId + "&studentId=" + StudentId + "&category_id=" + CategoryId + "&communication_id=" + CommunicationId + "&status=" + Status, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Sets one status on several communications in a single call. CommunicationIds is one
        /// string appended as given.
        /// </summary>
        public async Task<string> eCommApproveAsync(int SchoolId, string CommunicationIds, string Status)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetCommunicationApprove?schoolId=" + SchoolId + "&communication_ids=" + CommunicationIds + "&status=" + Status, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Reads the learn video address under the signed-in client.
        /// </summary>
        public async Task<string> GetLearnYoutubeUrlAsync()
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetLearnYoutubeUrl", string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    // Removes every double quote, so a JSON string reply becomes bare text.
                    return (await response.Content.ReadAsStringAsync()).Replace("\"", "");
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Fetches a no-sign-in page of the given type as text, under the no-login credentials.
        /// </summary>
        public async Task<string> GetBookListAsync(int SchoolId, string PageType)
        {
            NoLogin_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "NoSignIn/GetNoSignInPage?schoolId=" + SchoolId + "&pageType=" + PageType, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// About-us entries read under the no-login credentials. Remarks is appended unencoded.
        /// </summary>
        public async Task<List<AboutUsModelWeb>> GetAboutUsListAsync(int SchoolId, string Remarks)
        {
            NoLogin_Internet_Connect();
            List<AboutUsModelWeb> CC = new List<AboutUsModelWeb>();
            Uri uri1 = new Uri(string.Format(url + "NoSignIn/GetAboutUs?schoolId=" + SchoolId + "&remarks=" + Remarks, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<AboutUsModelWeb>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Looks up a notification by message id under the notification credentials. The id is
        /// URL-encoded, so characters like &amp; or spaces in it stay inside the one parameter.
        /// </summary>
        public async Task<string> GetNotificationInfoAsync(int SchoolId, string Message_Id)
        {
            Notification_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "eCommunication/GetNotificationInfo?schoolId=" + SchoolId + "&message_id=" + WebUtility.UrlEncode(Message_Id), string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Sends a password change for a student. Old and new values are URL-encoded, and the reply
        /// text is returned.
        /// </summary>
        public async Task<string> GetStudentPasswordAsync(int SchoolId, int StudentId, int CampusId, string OldPassword, string NewPassword)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "User/GetPasswordUpdate?schoolId=" + SchoolId + "&campusId=" + CampusId + "&studentId=" + StudentId + "&OldPassword=" + WebUtility.UrlEncode(OldPassword) + "&NewPassword=" + WebUtility.UrlEncode(NewPassword), string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Sets a leave's status. IsApprove is sent as lstatus and Reason as lreason, both
        /// unencoded.
        /// </summary>
        public async Task<string> LeaveApproveAsync(int SchoolId, int StudentId, int LeaveId, string Reason, string IsApprove)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "ApplyLeave/GetLeaveApprove?schoolId=" + SchoolId + "&studentId=" + StudentId + "&leaveId=" + LeaveId + "&lstatus=" + IsApprove + "&lreason=" + Reason, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Sends token and platform for a student to Marks/GetDeviceId. Both are appended
        /// unencoded.
        /// </summary>
        public async Task<string> SendTokenAsync(int StudentId,string token,string platform)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetDeviceId?studentId=" + StudentId + "&deviceId=" + token + "&devicePlatform=" + platform, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Photo types for an organisation and campus.
        /// </summary>
        public async Task<List<PhotoTypes>> GetPhotoTypesListAsync(int OrgId, int CampusId)
        {
            Middle_Internet_Connect();
            List<PhotoTypes> CC = new List<PhotoTypes>();
            Uri uri1 = new Uri(string.Format(url + "PhotoTypes/GetPhotoTypesList?OrgId=" + OrgId + "&CampusId=" + CampusId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<PhotoTypes>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Posts a PhotoTypes record to the main PhotoTypes endpoint with the lowercase success
        /// check.
        /// </summary>
        public async Task<PhotoTypes> SavePhotoTypesAsync(PhotoTypes order)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "PhotoTypes", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<PhotoTypes>(r1);
                }
                else
                {
                    order.result = "Photo Types data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Photos of one type for an organisation and campus.
        /// </summary>
        public async Task<List<PhotoGallery>> GetPhotosListAsync(int OrgId, int CampusId, int PhotoTypeId)
        {
            Middle_Internet_Connect();
            List<PhotoGallery> CC = new List<PhotoGallery>();
            Uri uri1 = new Uri(string.Format(url + "PhotoGallery/GetPhotosList?OrgId=" + OrgId + "&CampusId=" + CampusId + "&PhotoTypeId=" + PhotoTypeId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<PhotoGallery>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Posts a PhotoGallery entry. The reply replaces it when the reply text contains success.
        /// </summary>
        public async Task<PhotoGallery> SavePhotosAsync(PhotoGallery order)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "PhotoGallery", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<PhotoGallery>(r1);
                }
                else
                {
                    order.result = "Photos data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }

        /// <summary>
        /// Videos for an organisation and campus.
        /// </summary>
        public async Task<List<VideoGallery>> GetVideosListAsync(int OrgId, int CampusId)
        {
            Middle_Internet_Connect();
            List<VideoGallery> CC = new List<VideoGallery>();
            Uri uri1 = new Uri(string.Format(url + "VideoGallery/GetVideosList?OrgId=" + OrgId + "&CampusId=" + CampusId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<VideoGallery>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Posts a VideoGallery entry with the same replace-or-flag result as the photo save.
        /// </summary>
        public async Task<VideoGallery> SaveVideosAsync(VideoGallery order)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "VideoGallery", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<VideoGallery>(r1);
                }
                else
                {
                    order.result = "Video data not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Inbox mails for a student.
        /// </summary>
        public async Task<List<InboxBO>> GetInboxListAsync(int StudentId)
        {
            Middle_Internet_Connect();
            List<InboxBO> CC = new List<InboxBO>();
            Uri uri1 = new Uri(string.Format(url + "Email/GetInboxList?studentId=" + StudentId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<InboxBO>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Sent mails for a student. This overloads the three-argument GetSentListAsync by
        /// parameter count and returns InboxBO rows.
        /// </summary>
        public async Task<List<InboxBO>> GetSentListAsync(int StudentId)
        {
            Middle_Internet_Connect();
            List<InboxBO> CC = new List<InboxBO>();
            Uri uri1 = new Uri(string.Format(url + "Email/GetSentList?studentId=" + StudentId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<InboxBO>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// One inbox mail by refId. A non-success status returns the blank InboxBO created at the
        /// start rather than null; an exception returns null.
        /// </summary>
        public async Task<InboxBO> GetInboxMailAsync(int StudentId, int RefId)
        {
            Middle_Internet_Connect();
            InboxBO CC = new InboxBO();
            Uri uri1 = new Uri(string.Format(url + "Email/GetInboxMail?studentId=" + StudentId + "&refId=" + RefId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<InboxBO>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Attachments of the inbox mail with this refId.
        /// </summary>
        public async Task<List<InboxBO>> GetInboxAttachmentsAsync(int StudentId, int RefId)
        {
            Middle_Internet_Connect();
            List<InboxBO> CC = new List<InboxBO>();
            Uri uri1 = new Uri(string.Format(url + "Email/GetInboxAttachments?studentId=" + StudentId + "&refId=" + RefId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<InboxBO>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// One sent mail by regId, with the same blank-or-null results as GetInboxMailAsync.
        /// </summary>
        public async Task<InboxBO> GetSentMailAsync(int StudentId, int RegId)
        {
            Middle_Internet_Connect();
            InboxBO CC = new InboxBO();
            Uri uri1 = new Uri(string.Format(url + "Email/GetSentMail?studentId=" + StudentId + "&regId=" + RegId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<InboxBO>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Attachments of the sent mail with this regId.
        /// </summary>
        public async Task<List<InboxBO>> GetSentAttachmentsAsync(int StudentId, int RegId)
        {
            Middle_Internet_Connect();
            List<InboxBO> CC = new List<InboxBO>();
            Uri uri1 = new Uri(string.Format(url + "Email/GetSentAttachments?studentId=" + StudentId + "&regId=" + RegId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<InboxBO>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Fee collection summary for a date range. FromDate and ToDate are caller-formatted
        /// strings appended unencoded. The result starts as null, so a non-success status and an
        /// exception both give null.
        /// </summary>
        public async Task<FeePaidDuesBO> GetManagementFeeCollListAsync(string FromDate, string ToDate, int StudentId, int SchoolId)
        {
            Middle_Internet_Connect();
            FeePaidDuesBO CC = null;
            Uri uri1 = new Uri(string.Format(url + "AdminFee/GetManagementFeeCollList?fromDate=" + FromDate + "&toDate=" + ToDate + "&studentId=" + StudentId + "&schoolId=" + SchoolId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<FeePaidDuesBO>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    CC = null;
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Fee dues summary, with the same date strings and null-on-any-failure result.
        /// </summary>
        public async Task<FeePaidDuesBO> GetManagementFeeDueListAsync(string FromDate, string ToDate, int StudentId, int SchoolId)
        {
            Middle_Internet_Connect();
            FeePaidDuesBO CC = null;
            Uri uri1 = new Uri(string.Format(url + "AdminFee/GetManagementFeeDueList?fromDate=" + FromDate + "&toDate=" + ToDate + "&studentId=" + StudentId + "&schoolId=" + SchoolId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<FeePaidDuesBO>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    CC = null;
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Store collection summary. It starts with a new object, but the else branch sets null, so
        /// its results match the two calls above.
        /// </summary>
        public async Task<FeePaidDuesBO> GetManagementStoreCollListAsync(string FromDate, string ToDate, int StudentId, int SchoolId)
        {
            Middle_Internet_Connect();
            FeePaidDuesBO CC = new FeePaidDuesBO();
            Uri uri1 = new Uri(string.Format(url + "AdminFee/GetManagementStoreCollList?fromDate=" + FromDate + "&toDate=" + ToDate + "&studentId=" + StudentId + "&schoolId=" + SchoolId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<FeePaidDuesBO>(await response.Content.ReadAsStringAsync());
                }
                else
                {
                    CC = null;
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Marks rows for a campus and session.
        /// </summary>
        public async Task<List<MarksBO>> GetMarksListAsync(int CampusId, int SessionId)
        {
            Middle_Internet_Connect();
            List<MarksBO> CC = new List<MarksBO>();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetMarksList?campusId=" + CampusId + "&sessionId=" + SessionId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<MarksBO>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Marks rows from GetMarksListNew2, narrowed further by class, student and school.
        /// </summary>
        public async Task<List<MarksBO>> GetMarksListNewAsync(int CampusId, int SessionId, int ClassId, int StudentId, int SchoolId)
        {
            Middle_Internet_Connect();
            List<MarksBO> CC = new List<MarksBO>();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetMarksListNew2?campusId=" + CampusId + "&sessionId=" + SessionId + "&classId=" + ClassId + "&studentId=" + StudentId + "&schoolId=" + SchoolId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<MarksBO>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Progress report text for one exam. ExamName is appended unencoded, and the body is
        /// returned as read.
        /// </summary>
        public async Task<string> GetProgressReportAsync(int SchoolId, int StudentId, int SessionId, int CampusId, int CoursecategoryId, int ClassId, int LFourId, int TemplateId, int TermId, int ExamId,string ExamName)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetProgressReport?schoolId=" + SchoolId + "&studentId=" + StudentId + "&sessionId=" + SessionId + "&campusId=" + CampusId + "&coursecategoryId=" + CoursecategoryId + "&classId=" + ClassId + "&lfourId=" + LFourId + "&templateId=" + TemplateId + "&termId=" + TermId + "&examId=" + ExamId + "&examName=" + ExamName, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Sends device details to GetDeviceIdNew. The reply text, an empty string or an exception
        /// message comes back.
        /// </summary>
        public async Task<string> GetDeviceIdAsync(int SchoolId, int StudentId, string DeviceId, string DevicePlatform)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetDeviceIdNew?schoolId=" + SchoolId + "&studentId=" + StudentId + "&deviceId=" + DeviceId + "&devicePlatform=" + DevicePlatform, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Sends device details to GetDeviceIdOTP, adding deviceInfo to the fields used by
        /// GetDeviceIdAsync.
        /// </summary>
        public async Task<string> GetDeviceOTPAsync(int SchoolId, int StudentId, string DeviceId, string DevicePlatform, string DeviceInfo)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetDeviceIdOTP?schoolId=" + SchoolId + "&studentId=" + StudentId + "&deviceId=" + DeviceId + "&devicePlatform=" + DevicePlatform + "&deviceInfo=" + DeviceInfo, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Same fields as GetDeviceOTPAsync, sent to GetDeviceIdNew2.
        /// </summary>
        public async Task<string> GetDeviceIdNewAsync(int SchoolId, int StudentId, string DeviceId, string DevicePlatform, string DeviceInfo)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetDeviceIdNew2?schoolId=" + SchoolId + "&studentId=" + StudentId + "&deviceId=" + DeviceId + "&devicePlatform=" + DevicePlatform + "&deviceInfo=" + DeviceInfo, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Sends the device fields to GetDeviceIdDelete under the no-login header rather than the
        /// signed-in one.
        /// </summary>
        public async Task<string> GetDeviceIdDeleteAsync(int SchoolId, int StudentId, string DeviceId, string DevicePlatform)
        {
            NoLogin_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "Marks/GetDeviceIdDelete?schoolId=" + SchoolId + "&studentId=" + StudentId + "&deviceId=" + DeviceId + "&devicePlatform=" + DevicePlatform, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Bus GPS device id for a student on a campus, returned as text.
        /// </summary>
        public async Task<string> GetGPSDeviceIdAsync(int SchoolId, int StudentId, int CampusId)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "GPSLogs/GetBus_DeviceId?schoolId=" + SchoolId + "&studentId=" + StudentId + "&campusId=" + CampusId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Bus lookup that also sends admission number, password and campus info, each URL-encoded.
        /// </summary>
        public async Task<string> GetGPSDeviceIdNewAsync(int SchoolId, int StudentId, int CampusId, string AdmissionNo,string Pwd, string campusInfo)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "GPSLogs/GetBus_DeviceId_New?schoolId=" + SchoolId + "&studentId=" + StudentId + "&campusId=" + CampusId + "&admissionNo=" + WebUtility.UrlEncode(AdmissionNo) + "&pwd=" + WebUtility.UrlEncode(Pwd) + "&campusInfo=" + WebUtility.UrlEncode(campusInfo), string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Bus log for a GPS id. otherInfo is always the literal a.
        /// </summary>
        public async Task<string> GetGPSDeviceLogAsync(int SchoolId, int StudentId, int CampusId, string GPSId)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "GPSLogs/GetBusLog?schoolId=" + SchoolId + "&studentId=" + StudentId + "&campusId=" + CampusId + "&gpsId=" + GPSId + "&otherInfo=a", string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Buses for staff. The StudentId argument is sent under the name empId.
        /// </summary>
        public async Task<string> GetBuses_StaffAsync(int SchoolId, int StudentId, string GPSId)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "GPSLogs/GetBuses_Staff?schoolId=" + SchoolId + "&empId=" + StudentId + "&gpsId=" + GPSId , string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Staff bus log. StudentId again goes out as empId, with the fixed otherInfo value.
        /// </summary>
        public async Task<string> GetStaffGPSDeviceLogAsync(int SchoolId, int StudentId, int CampusId, string GPSId)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "GPSLogs/GetBusLog_Staff?schoolId=" + SchoolId + "&empId=" + StudentId + "&campusId=" + CampusId + "&gpsId=" + GPSId + "&otherInfo=a", string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// GPS devices for a school, with StudentId sent as empId and otherInfo fixed to a.
        /// </summary>
        public async Task<List<GPS_Devices>> GetGPSDeviceListAsync(int StudentId, int SchoolId, string OtherInfo)
        {
            Middle_Internet_Connect();
            List<GPS_Devices> CC = new List<GPS_Devices>();
            Uri uri1 = new Uri(string.Format(url + "GPSLogs/GetDevices?schoolId=" + SchoolId + "&empId=" + StudentId + "&otherInfo=a", string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<GPS_Devices>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Attendance history for a student in one class, with LFourId sent as lfourId.
        /// </summary>
        public async Task<List<AttendanceBO>> GetAttendanceListAsync(int StudentId, int SchoolId, int SessionId, int CampusId, int ClassId, int LFourId)
        {
            Middle_Internet_Connect();
            List<AttendanceBO> CC = new List<AttendanceBO>();
            Uri uri1 = new Uri(string.Format(url + "Attendance/GetAttendanceList?studentId=" + StudentId + "&schoolId=" + SchoolId + "&sessionId=" + SessionId + "&campusId=" + CampusId + "&classId=" + ClassId + "&lfourId=" + LFourId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<AttendanceBO>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// Fee structure rows for a student in a school.
        /// </summary>
        public async Task<List<FeeStructureBO>> GetFeeStructureListAsync(int StudentId, int SchoolId)
        {
            Middle_Internet_Connect();
            List<FeeStructureBO> CC = new List<FeeStructureBO>();
            Uri uri1 = new Uri(string.Format(url + "Fee/GetFeeStructureList?studentId=" + StudentId + "&schoolId=" + SchoolId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<List<FeeStructureBO>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }

        /// <summary>
        /// Paid and due fees for a student. A non-success status returns a blank FeePaidDuesBO,
        /// unlike the management fee calls, which return null.
        /// </summary>
        public async Task<FeePaidDuesBO> GetFeePaidDuesAsync(int StudentId, int SchoolId)
        {
            Middle_Internet_Connect();
            FeePaidDuesBO CC = new FeePaidDuesBO();
            Uri uri1 = new Uri(string.Format(url + "Fee/GetFeePaidDues?studentId=" + StudentId + "&schoolId=" + SchoolId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<FeePaidDuesBO>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        /// <summary>
        /// The _New variant of the paid-and-dues call, parsed into FeePaidDuesBO_New with the same
        /// blank-or-null results.
        /// </summary>
        public async Task<FeePaidDuesBO_New> GetFeePaidDuesNewAsync(int StudentId, int SchoolId)
        {
            Middle_Internet_Connect();
            FeePaidDuesBO_New CC = new FeePaidDuesBO_New();
            Uri uri1 = new Uri(string.Format(url + "Fee/GetFeePaidDues_New?studentId=" + StudentId + "&schoolId=" + SchoolId, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    CC = JsonConvert.DeserializeObject<FeePaidDuesBO_New>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
                CC = null;
            }
            return CC;
        }
        #endregion
        #region Bulk SMS Api Call        
        /// <summary>
        /// SMS balance for an agency from the gateway base. The body is returned as read.
        /// </summary>
        public async Task<string> GetSMSBalanceAsync(int Agency_ID)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url_sms + "SendSMS/GetSMSBalance?Agency_ID=" + Agency_ID, Agency_ID.ToString()));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Converts a message for the given language at the gateway. The message is URL-encoded for
        /// the query; language is not.
        /// </summary>
        public async Task<string> GetUnicodeSMSAsync(string language, string message)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url_sms + "SendSMS/GetUnicodeMessage?language=" + language + "&message=" + WebUtility.UrlEncode(message), message));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    var resultStr = await response.Content.ReadAsStringAsync();
                    // Only the first 15 characters are searched, and Math.Min keeps Substring in
                    // range for a shorter reply; an 8-character body, for example, is searched
                    // whole. When the marker is found there, Replace removes it from the entire
                    // reply, not only from the start.
                    if (resultStr.Substring(0, Math.Min(15, resultStr.Length)).Contains("200c0"))
                    {
                        resultStr = resultStr.Replace("200c0", "");                        
                    }
                    return resultStr;
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Voice balance for an agency, read from the main base rather than the gateway.
        /// </summary>
        public async Task<string> GetVoiceBalanceAsync(int Agency_ID)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "SendSMS/GetVoiceBalance?Agency_ID=" + Agency_ID, Agency_ID));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Asks GetExcelCount about the named Excel file. ExcelFile is appended unencoded.
        /// </summary>
        public async Task<string> GetExcelCountAsync(int Agency_ID,string ExcelFile)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "ExcelMobileUploader/GetExcelCount?Agency_ID=" + Agency_ID + "&ExcelFileName=" + ExcelFile, ExcelFile));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Content of the named Excel file, returned as text.
        /// </summary>
        public async Task<string> GetExcelContentAsync(int Agency_ID, string ExcelFile)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "ExcelMobileUploader/GetExcelContent?Agency_ID=" + Agency_ID + "&ExcelFileName=" + ExcelFile, ExcelFile));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Student count for the same filters as GetHomeWorkStudentsAsync, returned as text rather
        /// than parsed.
        /// </summary>
        public async Task<string> GetContactCountAsync(int SchoolId, int SessionId, int CampusId, string AdmissionType, string Gender, string IsDayScholar, string IsResidential, string IsTransport, string AdmTypes, string ClassIds, int LFourId, string OrderBy)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "Communication/GetStudentsCount?SchoolId=" + SchoolId + "&SessionId=" + SessionId + "&CampusId=" + CampusId + "&AdmissionType=" + AdmissionType + "&Gender=" + Gender + "&IsDayScholar=" + IsDayScholar + "&IsResidential=" + IsResidential + "&IsTransport=" + IsTransport + "&AdmTypes=" + AdmTypes + "&ClassIds=" + ClassIds + "&LFourId=" + LFourId + "&OrderBy=" + OrderBy, string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Sends SMS details to the gateway's GetSMSDetailsNew. Only message is URL-encoded. scdt
        /// and sctime are concatenated through DateTime.ToString(), so they use the current
        /// culture's general format, spaces and separators included.
        /// </summary>
        public async Task<string> SendSMSAsync(string type, string message,string senderID, DateTime scdt, DateTime sctime,string file, int Emp_ID, string mobilecol,string lang)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url_sms + "SendSMS/GetSMSDetailsNew?type=" + type + "&message=" + WebUtility.UrlEncode(message) + "&senderID=" + senderID + "&scdt=" + scdt + "&sctime=" + sctime + "&file=" + file + "&Emp_ID=" + Emp_ID + "&mobilecol=&lang=" + lang, Emp_ID));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Deletes an outbox campaign. A non-success status returns a fixed message instead of an
        /// empty string.
        /// </summary>
        public async Task<string> DeleteOutBoxSMSAsync(int CampaignId)
        {
            Middle_Internet_Connect();
            Uri uri1 = new Uri(string.Format(url + "OutBoxAPI/OutBox_Delete?CampaignId=" + CampaignId, CampaignId.ToString()));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "SMS Campaign not deleted";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Sends voice details to GetVoiceDetails on the main base. Unlike SendSMSAsync, it neither
        /// refreshes the client nor encodes message.
        /// </summary>
        public async Task<string> SendVoiceAsync(string type, string message, string senderID, DateTime scdt, DateTime sctime, string file, int Emp_ID, string mobilecol)
        {
            Uri uri1 = new Uri(string.Format(url + "SendSMS/GetVoiceDetails?type=" + type + "&message=" + message + "&senderID=" + senderID + "&scdt=" + scdt + "&sctime=" + sctime + "&file=" + file + "&Emp_ID=" + Emp_ID + "&mobilecol=", Emp_ID));
            try
            {
                HttpResponseMessage response = await client.GetAsync(uri1);
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #endregion
        #region Save
        /// <summary>
        /// Posts settings and reduces the reply to a message. The check looks for Success with a
        /// capital S, and string.Contains is case-sensitive, so a reply containing only lowercase
        /// success counts as not saved.
        /// </summary>
        public async Task<string> SaveSettingsAsync(Settings order)
        {
            Uri uri1 = new Uri(string.Format(url + "Settings", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("Success"))
                {
                    return "Settings successfully saved.";
                }
                else
                {
                    return "Settings successfully not saved.";
                }
            }
            catch (Exception ex)
            {
                return "ERROR " + ex.Message;
            }
        }
        /// <summary>
        /// Posts an order to OrdersAPI with the same capital-S check. It returns a message rather
        /// than an object.
        /// </summary>
        public async Task<string> SaveOrderAsync(OrderMast order)
        {
            Uri uri1 = new Uri(string.Format(url + "OrdersAPI", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("Success"))
                {
                    return "Order successfully saved.";
                }
                else
                {
                    return "Order successfully not saved.";
                }
            }
            catch (Exception ex)
            {
                return "ERROR " + ex.Message;
            }
        }
        /// <summary>
        /// Posts a FileMast to ExcelMobileUploader. Here the check uses lowercase success, and the
        /// parsed reply replaces the object.
        /// </summary>
        public async Task<FileMast> SaveExcelAsync(FileMast order)
        {
            Uri uri1 = new Uri(string.Format(url + "ExcelMobileUploader", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<FileMast>(r1);
                }
                else
                {
                    order.result = "Excel data successfully not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        /// <summary>
        /// Same flow as SaveExcelAsync, posted to VoiceMobileUploader.
        /// </summary>
        public async Task<FileMast> SaveVoiceAsync(FileMast order)
        {
            Uri uri1 = new Uri(string.Format(url + "VoiceMobileUploader", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("success"))
                {
                    var r1 = await response.Content.ReadAsStringAsync();
                    order = JsonConvert.DeserializeObject<FileMast>(r1);
                }
                else
                {
                    order.result = "Excel data successfully not saved.";
                }
            }
            catch (Exception ex)
            {
                order.result = "ERROR " + ex.Message;
            }
            return order;
        }
        #endregion
        /// <summary>
        /// Posts ATM closing stock to AtmAPI with the capital-S check used by the order save.
        /// </summary>
        public async Task<string> SaveATMClosingStockAsync(OrderMast order)
        {
            Uri uri1 = new Uri(string.Format(url + "AtmAPI", string.Empty));
            try
            {
                var json = JsonConvert.SerializeObject(order);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await client.PostAsync(uri1, content);
                if ((await response.Content.ReadAsStringAsync()).Contains("Success"))
                {
                    return "ATM Closing Stock successfully saved.";
                }
                else
                {
                    return "ATM Closing Stock successfully not saved.";
                }
            }
            catch (Exception ex)
            {
                return "ERROR " + ex.Message;
            }
        }
        public async Task SaveTodoItemAsync(TodoItem item, bool isNewItem = false)
        {
            Uri uri = new Uri(string.Format(url + "api/TodoAPI{0}", item.ID));
            try
            {
                string json = JsonConvert.SerializeObject(item);
                StringContent content = new StringContent(json, Encoding.UTF8, "application/json");

                // New items are sent with POST and existing ones with PUT. The response is not
                // inspected, and the catch below discards exceptions, so the caller gets no sign
                // of the outcome.
                if (isNewItem)
                {
                    await client.PostAsync(uri, content);
                }
                else
                {
                    await client.PutAsync(uri, content);
                }
            }
            catch (Exception)
            {
            }
        }

        public async Task DeleteTodoItemAsync(int id)
        {
            Uri uri = new Uri(string.Format(url + "TodoAPI{0}", id.ToString()));
            try
            {
                await client.DeleteAsync(uri);
            }
            catch (Exception)
            {
            }
        }
    }
}
