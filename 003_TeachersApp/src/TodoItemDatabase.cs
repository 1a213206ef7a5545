using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;
using TeachersApp;
using TeachersApp.Models;
using System.Collections;

namespace TeachersApp
{
    /// <summary>
    /// Data access class for the app's local SQLite store; create it once its platform ISQLite
    /// implementation is registered, because the constructor resolves it right away.
    /// </summary>
    public class TodoItemDatabase
    {
        static object locker = new object();
        /// <summary>
        /// Set once in the constructor and used by every method, always while the lock is held.
        /// </summary>
        SQLiteConnection database;

        /// <summary>
        /// Constructor to initialize DB
        /// </summary>
        public TodoItemDatabase()
        {
            // Resolves the platform-specific ISQLite implementation registered with
            // DependencyService and asks it for an open connection; the tables below are created
            // on this connection.
            database = DependencyService.Get<ISQLite>().GetConnection();

            // create the tables
           
            database.CreateTable<TodoItem>();
            // CreateTable only creates a table when it does not exist yet, so running this
            // constructor on every start keeps existing rows.
            database.CreateTable<User>();
            database.CreateTable<eCommunicationsLocal>();

            database.CreateTable<eCommunicationCategory>();

            database.CreateTable<BranchBO>();
            database.CreateTable<DeviceInfo>();
            database.CreateTable<eCommunicationsNotif>();

        }

        #region " Todo "
        public IEnumerable<TodoItem> GetItems()
        {
            lock (locker)
            {
                // ToList runs the deferred Table query while the lock is still held, so the caller
                // receives a finished list instead of a query that would touch the connection
                // after the lock is released.
                return (from i in database.Table<TodoItem>() select i).ToList();
            }
        }

        public IEnumerable<TodoItem> GetItemsNotDone()
        {
            lock (locker)
            {
                // Done is stored as an integer column, so 0 selects the items not marked done;
                // Query returns a list that is already filled.
                return database.Query<TodoItem>("SELECT * FROM [TodoItem] WHERE [Done] = 0");
            }
        }

        /// <summary>
        /// Returns null when no item has the given ID.
        /// </summary>
        public TodoItem GetItem(int id)
        {
            lock (locker)
            {
                return database.Table<TodoItem>().FirstOrDefault(x => x.ID == id);
            }
        }
        /// <summary>
        /// Returns item.ID when it updates. When it inserts, it returns the value from Insert,
        /// which in sqlite-net is the number of rows added, not the new key.
        /// </summary>
        public int SaveItem(TodoItem item)
        {
            lock (locker)
            {
                // An ID of 0 is treated as a record that has never been saved, so it is inserted;
                // any other value is treated as an existing row and updated.
                if (item.ID != 0)
                {
                    database.Update(item);
                    return item.ID;
                }
                else
                {
                    return database.Insert(item);
                }
            }
        }

        /// <summary>
        /// Deletes by primary key and returns the number of rows removed, which is 0 when no item
        /// had that ID.
        /// </summary>
        public int DeleteItem(int id)
        {
            lock (locker)
            {
                return database.Delete<TodoItem>(id);
            }
        }
        #endregion


        #region " Users "

        /// <summary>
        /// Get Count of Users
        /// </summary>
        /// <returns></returns>
        public int Get_User_Count()
        {
            lock (locker)
            {
                // Counts the cached user rows; callers can test this for 0 to find out whether any
                // login has been stored.
                return database.Table<User>().Count();
            }
        }

        /// <summary>
        /// Get User Info
        /// </summary>
        /// <returns></returns>
        public User Get_User()
        {
            // Returns the first stored user, or null when the table is empty; no ordering is
            // applied.
            lock (locker)
            {
                return database.Table<User>().FirstOrDefault() ;
            }
        }


        /// <summary>
        /// Get User By Student Id
        /// </summary>
        /// <returns></returns>
        public User Get_User_By_Id(int StudentId)
        {
            // Returns null when no stored user has this StudentId.
            lock (locker)
            {
                return database.Table<User>()
                    .Where(x => x.StudentId== StudentId)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Get User
        /// </summary>
        /// <returns></returns>
        public User Get_User(string UserName,string Password)
        {
            // Validates a login offline: the admission number matches case-insensitively because
            // both sides are upper-cased, while the password has to match exactly. For example,
            // "ab12" matches a stored "AB12" only when the password is identical.
            lock (locker)
            {
                return database.Table<User>()
                    .Where(x => x.AdmissionNo.ToUpper() == UserName.ToUpper() && x.Password == Password)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Get All User List
        /// </summary>
        /// <returns></returns>
        public List<User> Get_Users()
        {
            lock (locker)
            {
                return database.Table<User>()
                    .ToList();
            }
        }

        /// <summary>
        /// Save User Record
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public int Save_User(User user)
        {
            // Before the insert, checks for an existing user whose AdmissionNo matches the
            // incoming ACode, compared case-insensitively, and for one with the same StudentId. If
            // either is found, it deletes the passed user object, which sqlite-net deletes by that
            // object's primary key.
            lock (locker)
            {
                // delete records if exists
                if (database.Table<User>()
                    .Where(x => x.AdmissionNo.ToUpper() == user.ACode.ToUpper())
                    .FirstOrDefault() != null)
                {
                    database.Delete(user);
                }
                if (database.Table<User>()
                    .Where(x =>  x.StudentId == user.StudentId)
                    .FirstOrDefault() != null)
                {
                    database.Delete(user);
                }
            }

            // The insert takes the lock a second time, so another thread can run between the
            // delete and this insert. The return value is Insert's row count.
            lock (locker)
            {
                // save latest record
                return database.Insert(user);
            }
        }

        /// <summary>
        /// Delete User Record
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public int Delete_User(User user)
        {
            // Deletes only when a row with the same StudentId exists.
            lock (locker)
            {
                if (database.Table<User>()
                    .Where(x => x.StudentId == user.StudentId)
                    .FirstOrDefault() != null)
                {
                    database.Delete(user);
                }
            }

            // Returns 1 whether or not a row was deleted, so callers cannot use this value to tell
            // the two cases apart.
            return 1;

        }


        #endregion

        #region " Device Info Uploads "

        /// <summary>
        /// Get Device Record
        /// </summary>
        /// <returns></returns>
        public DeviceInfo Get_Device(string token)
        {
            // Looks up the device row by its token string and returns null when none matches.
            lock (locker)
            {
                return database.Table<DeviceInfo>()
                    .Where(x => x.token == token)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Save Device Record
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public int Save_Device(DeviceInfo user)
        {
            // Works like Save_User but is keyed on token. A row with the same token causes the
            // passed object to be deleted by its primary key, and the insert then follows under a
            // second lock.
            lock (locker)
            {
                // delete records if exists
                if (database.Table<DeviceInfo>()
                    .Where(x => x.token == user.token)
                    .FirstOrDefault() != null)
                {
                    database.Delete(user);
                }
            }

            lock (locker)
            {
                // save latest record
                return database.Insert(user);
            }
        }

        /// <summary>
        /// Delete Device Record
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public int Delete_Device(DeviceInfo user)
        {
            // Unlike Delete_User, reports the outcome: 1 when a row with this token existed and
            // the delete was issued, 0 otherwise.
            lock (locker)
            {
                if (database.Table<DeviceInfo>()
                    .Where(x => x.token == user.token)
                    .FirstOrDefault() != null)
                {
                    database.Delete(user);
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

        }


        #endregion

        #region " Branches "

        /// <summary>
        /// Get Branch List
        /// </summary>
        /// <returns></returns>
        public IEnumerable<BranchBO> Get_BranchList()
        {
            lock (locker)
            {
                // Returns every cached branch, already read into a list.
                return database.Query<BranchBO>("SELECT * FROM [BranchBO]");
            }
        }

        /// <summary>
        /// Save Branch Records
        /// </summary>
        /// <param name="branches"></param>
        /// <returns></returns>
        public int Save_Branches(IEnumerable<BranchBO> branches)
        {
            // Upserts each incoming branch by BranchId and returns how many records were
            // processed. An empty sequence returns 0.
            lock (locker)
            {
                int k = 0;
                foreach (var branchrec in branches)
                {
                    // The lookup runs once per incoming record. If the input repeats a BranchId,
                    // the first copy is inserted and the second finds that row and updates it, and
                    // both copies count toward k.
                    BranchBO branchBOObj = database.Table<BranchBO>()
                        .FirstOrDefault(x => x.BranchId == branchrec.BranchId);
                    // For an existing branch only code, name and place are copied; BranchId and
                    // any other columns keep their stored values.
                    if (branchBOObj != null)
                    {
                        branchBOObj.BranchCode = branchrec.BranchCode;
                        branchBOObj.BranchName = branchrec.BranchName;
                        branchBOObj.BranchPlace = branchrec.BranchPlace;
                        database.Update(branchBOObj);
                        k++;
                    }
                    else
                    {
                        database.Insert(branchrec);
                        k++;
                    }
                }
                // k counts updates and inserts alike. For example, three input records of which
                // one already exists give 3.
                return k;
            }
        }


        #endregion


        #region " eComm_Category "
       
        /// <summary>
        /// Get eCommunication Category as Table
        /// </summary>
        /// <returns></returns>
        public eCommunicationCategory Get_eComm_Category(int Id)
        {
            lock (locker)
            {
                // Returns null when no category has this category_Id.
                return database.Table<eCommunicationCategory>().
                    FirstOrDefault(x => x.category_Id== Id);
            }
        }
        /// <summary>
        /// Get eCommunication Category as Enumerable
        /// </summary>
        /// <returns></returns>
        public IEnumerable<eCommunicationCategory> Get_eComm_Category()
        {
            lock (locker)
            {
                // Returns all categories without a filter or ordering.
                return database.Query<eCommunicationCategory>("SELECT * FROM [eCommunicationCategory]");
            }
        }
        /// <summary>
        /// Save eCommunicationCategory Records from NModel
        /// </summary>
        /// <param name="communication"></param>
        /// <returns></returns>
        public int Save_eComm_Category(eCommunicationCategory communication)
        {
            // Upserts a category by category_Id. It returns the id after an update and Insert's
            // row count after an insert, so the return value means different things in the two
            // cases.
            lock (locker)
            {
                // update if id already exists

                 
                eCommunicationCategory comm_Category = database.Table<eCommunicationCategory>()
                    .FirstOrDefault(x => x.category_Id == communication.category_Id);
                // On update, only category, description and UnRead are copied onto the stored row.
                if (comm_Category != null)
                {
                    comm_Category.category = communication.category;
                    comm_Category.description = communication.description;
                    comm_Category.UnRead = communication.UnRead;
                    database.Update(comm_Category);
                    return (comm_Category.category_Id);
                }
                else
                {
                    return database.Insert(communication);
                }

                
            }
        }
        /// <summary>
        /// Update eCommunicationCategory Status
        /// </summary>
        /// <param name="communication"></param>
        /// <returns></returns>
        public int Modify_eComm_Category(eCommunicationCategory communication)
        {
            // Changes only the UnRead field of an existing category; a category that is not found
            // returns 0 and nothing is inserted.
            lock (locker)
            {
                // update if id already exists

                eCommunicationCategory comm_Category = database.Table<eCommunicationCategory>()
                    .FirstOrDefault(x => x.category_Id == communication.category_Id);
                    if (comm_Category != null)
                    {
                        
                        comm_Category.UnRead = communication.UnRead;
                        database.Update(comm_Category);
                        return (comm_Category.category_Id);
                    }
                    else 
                    {
                        return 0;
                    }
            }
        }


        #endregion


        #region " eCommunication Notification "

        /// <summary>
        /// Inserts a notification only when no stored notification has the same communication_id,
        /// so repeated deliveries of one communication are stored once. It returns 0 for a
        /// duplicate and Insert's row count otherwise.
        /// </summary>
        public int Save_eCommunicationNotifications(eCommunicationsNotif communication)
        {
            lock (locker)
            {
                // save data in to model if new transaction
                if (database.Table<eCommunicationsNotif>()
                    .FirstOrDefault(x => x.communication_id == communication.communication_id) ==null)
                {
                    return  database.Insert(communication);
                }
                else
                {
                    return 0 ;
                }
            }
        }

        /// <summary>
        /// Looks a notification up by its message_Id string and returns null when there is no
        /// match.
        /// </summary>
        public eCommunicationsNotif Get_eCommunicationNotifyById(string NotifyMessageId)
        {
            lock (locker)
            {
                return database.Table<eCommunicationsNotif>()
                    .FirstOrDefault(x => x.message_Id == NotifyMessageId);
            }
        }


        #endregion

        #region " eCommunication "

        /// <summary>
        /// Reads from the Contacts table and returns the first row whose Label1 equals the
        /// argument, or null.
        /// </summary>
        public Contacts Get_eCommunication(string Label1)
        {
            lock (locker)
            {
                return database.Table<Contacts>()
                .FirstOrDefault(x => x.Label1 == Label1);
            }
        }

        /// <summary>
        /// Get single eCommunication
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public eCommunicationsLocal Get_eCommunicationById(int Id)
        {
            // comm_trans_id is the key that the save and status methods below use to identify a
            // single stored communication.
            lock (locker)
            {
                return database.Table<eCommunicationsLocal>()
                .FirstOrDefault(x => x.comm_trans_id  == Id);
            }
        }

        /// <summary>
        /// Get All eCommunications to download
        /// </summary>
        /// <returns></returns>
        public IEnumerable<eCommunicationsLocal> Get_eCommunications_Downloads()
        {
            lock (locker)
            {
                // Selects communications whose isDownload flag is 'N'; rows with any other value,
                // including NULL, are not returned.
                return database
                    .Query<eCommunicationsLocal>("SELECT * FROM [eCommunicationsLocal] WHERE [isDownload] = 'N'");
            }
        }


        /// <summary>
        /// Get All eCommunications to Read
        /// </summary>
        /// <returns></returns>
        public IEnumerable<eCommunicationsLocal> Get_eCommunications_Reads()
        {
            lock (locker)
            {
                    // Selects communications that are read locally but whose read status has not
                    // been uploaded yet, meaning isRead = 'Y' and isReadUpload = 'N'.
                    return database.Query<eCommunicationsLocal>
                        ("SELECT * FROM [eCommunicationsLocal] WHERE [isRead] = 'Y' and [isReadUpload] = 'N'");
            }
        }

        /// <summary>
        /// Counts the unread communications for the current user, taken from Constants.UserInfo,
        /// which must be set before this is called.
        /// </summary>
        public int Get_eCommunications_UnReads(int CategoryId)
        {
            lock (locker)
            {

                // A CategoryId of 0 counts across all categories. For example, with StudentId 42
                // and CategoryId 3 the filter becomes [students]='42' and [category_Id]=3 and
                // [isRead] <> 'Y'. In SQL, rows whose isRead is NULL fail the <> test and are not
                // counted.
                if (CategoryId == 0)
                {
                    return (database
                        .Query<eCommunicationsLocal>("SELECT * FROM [eCommunicationsLocal] " +
                        "WHERE [students]='" + Constants.UserInfo.StudentId.ToString() + "' and " +
                        "[isRead] <> 'Y'")).Count;
                }
                else
                {
                    return (database
                        .Query<eCommunicationsLocal>("SELECT * FROM [eCommunicationsLocal] " +
                        "WHERE [students]='" + Constants.UserInfo.StudentId.ToString() + "' and " +
                        "[category_Id]=" + CategoryId.ToString() + " and [isRead] <> 'Y'")).Count;
                }
            }
        }


        /// <summary>
        /// Get Category Maximum date
        /// </summary>
        /// <param name="CategoryId"></param>
        /// <param name="StudentId"></param>
        /// <returns></returns>
        public DateTime eCommunications_MaxCommunication(int CategoryId, int StudentId)
        {
            lock (locker)
            {
                // The same query runs twice: first to check that rows exist, then to take the
                // maximum. Max over an empty sequence of DateTime would throw, and the first query
                // prevents that.
                if ((database
                    .Query<eCommunicationsLocal>("SELECT * FROM [eCommunicationsLocal] " +
                    "WHERE [students]='" + StudentId.ToString() + "' and " +
                    "[category_Id]=" + CategoryId.ToString() + "")).Count() > 0)
                {
                    return (database
                        .Query<eCommunicationsLocal>("SELECT * FROM [eCommunicationsLocal] " +
                        "WHERE [students]='" + StudentId.ToString() + "' and " +
                        "[category_Id]=" + CategoryId.ToString() + "")).Max(x => x.tdate);
                }
                else
                {
                    // When the student has no communications in the category, it returns a point
                    // ten days before now, for example the 1st of a month when called on the 11th.
                    return DateTime.Now.AddDays(-10);
                }

            }
        }
        /// <summary>
        /// Returns the highest communication_id stored for the student, or 0 when the student has
        /// none. Rows are filtered by student only.
        /// </summary>
        public int eCommunications_MaxCommunicationId(int CategoryId, int StudentId)
        {
            lock (locker)
            {
                // Counting first avoids calling Max on an empty result, which would throw for an
                // int sequence.
                if ((database
                    .Query<eCommunicationsLocal>("SELECT * FROM [eCommunicationsLocal] " +
                    "WHERE [students]='" + StudentId.ToString() + "'")).Count() > 0)
                {
                    return (database
                        .Query<eCommunicationsLocal>("SELECT * FROM [eCommunicationsLocal] " +
                        "WHERE [students]='" + StudentId.ToString() + "'")).Max(x => x.communication_id);
                }
                else
                {
                    return 0;
                }

            }
        }

        /// <summary>
        /// Get All eCommunications
        /// </summary>
        /// <returns></returns>
        public IEnumerable<eCommunicationsLocal> Get_eCommunications()
        {
            lock (locker)
            {
                // Constants.CategoryId 0 means all categories. Results are newest first by tdate,
                // and rows with equal dates are ordered by slno ascending.
                if (Constants.CategoryId == 0)
                {
                    return (database
                        .Query<eCommunicationsLocal>("SELECT * FROM [eCommunicationsLocal] ORDER BY tdate DESC, slno"));
                }
                else
                {
                    return database
                        .Query<eCommunicationsLocal>("SELECT * FROM [eCommunicationsLocal] WHERE [category_Id] = '" + Constants.CategoryId.ToString() + "' ORDER BY tdate DESC, slno");
                }
            }
        }
        public IEnumerable<eCommunicationsLocal> Get_eCommunicationsForSingle(int communication_id)
        {
            lock (locker)
            {
                if (Constants.CategoryId == 0)
                {
                    // Restricts the list to rows of one communication_id, which can hold several
                    // rows, and applies the category filter when a category is selected.
                    return (database
                        .Query<eCommunicationsLocal>("SELECT * FROM [eCommunicationsLocal] WHERE [communication_id] = " + communication_id.ToString() + " ORDER BY tdate DESC, slno"));
                }
                else
                {
                    return database
                        .Query<eCommunicationsLocal>("SELECT * FROM [eCommunicationsLocal] WHERE [category_Id] = '" + Constants.CategoryId.ToString() + "' AND [communication_id] = " + communication_id.ToString() + " ORDER BY tdate DESC, slno");
                }
            }
        }
        /// <summary>
        /// Returns rows whose comm_trans_id is greater than the argument, oldest first by tdate
        /// then slno, and filtered by the selected category when it is not 0.
        /// </summary>
        public IEnumerable<eCommunicationsLocal> Get_eCommunicationsFromId(int communication_id)
        {
            lock (locker)
            {
                if (Constants.CategoryId == 0)
                {
                    return (database
                        .Query<eCommunicationsLocal>("SELECT * FROM [eCommunicationsLocal] WHERE [comm_trans_id] > " + communication_id.ToString() + " ORDER BY tdate, slno"));
                }
                else
                {
                    return database
                        .Query<eCommunicationsLocal>("SELECT * FROM [eCommunicationsLocal] WHERE [category_Id] = '" + Constants.CategoryId.ToString() + "' AND [comm_trans_id] > " + communication_id.ToString() + "  ORDER BY tdate, slno");
                }
            }
        }

        /// <summary>
        /// Save eComm Records from NModel
        /// </summary>
        /// <param name="communication"></param>
        /// <returns></returns>
        public int Save_eCommunication(eCommunicationsLocal communication)
        {
            // When a row with the same comm_trans_id already exists, the incoming row is not
            // stored; instead its students value is appended to the existing row's result field.
            lock (locker)
            {
                // update if id already exists

                eCommunicationsLocal comm = database.Table<eCommunicationsLocal>()
                    .FirstOrDefault(x => x.comm_trans_id == communication.comm_trans_id);
                if (comm != null)
                {
                    // The first append starts the list, so students "42" gives "42,", and a later
                    // save with students "57" gives "42,57,". Each value is followed by a comma.
                    if (comm.result == null)
                    {
                        comm.result = communication.students + ",";
                    }
                    else
                    {
                        comm.result = comm.result + communication.students + ",";
                    }
                    database.Update(comm);
                    // Returns 0 when an existing row was updated and Insert's row count when a new
                    // row was stored, so a nonzero result means a new row was added.
                    return 0;
                }
                else
                {
                    return database.Insert(communication);
                }

               
            }
        }
        /// <summary>
        /// Update downloaded Status
        /// </summary>
        /// <param name="communication"></param>
        /// <returns></returns>
        public int Modify_eCommunication_Download(eCommunicationsLocal communication)
        {
            // Copies only isDownload from the argument onto the stored row with the same
            // comm_trans_id; it returns that id, or 0 when no row matches.
            lock (locker)
            {
                // update if id already exists

                eCommunicationsLocal eCommunication = database.Table<eCommunicationsLocal>()
                    .FirstOrDefault(x => x.comm_trans_id == communication.comm_trans_id);
                if (eCommunication != null)
                {
                    if (eCommunication != null)
                    {
                        eCommunication.isDownload = communication.isDownload;
                        database.Update(eCommunication);
                        return (eCommunication.comm_trans_id);
                    }
                    else 
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Update uploaded Status
        /// </summary>
        /// <param name="communication"></param>
        /// <returns></returns>
        public int Modify_eCommunication_Upload(eCommunicationsLocal communication)
        {
            // Copies only isReadUpload onto the stored row and returns its comm_trans_id, or 0
            // when no row matches. This lets a row leave the Get_eCommunications_Reads set after
            // its upload.
            lock (locker)
            {
                // update if id already exists

                eCommunicationsLocal eCommunication = database.Table<eCommunicationsLocal>()
                    .FirstOrDefault(x => x.comm_trans_id == communication.comm_trans_id);
                if (eCommunication != null)
                {
                    if (eCommunication != null)
                    {
                        eCommunication.isReadUpload = communication.isReadUpload;
                        database.Update(eCommunication);
                        return (eCommunication.comm_trans_id);
                    }
                    else 
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Update all eCommunication Status
        /// </summary>
        /// <param name="communication"></param>
        /// <returns></returns>
        public int Modify_eCommunication_UpdateStatus(eCommunicationsLocal communication)
        {
            // Matches on communication_id rather than comm_trans_id, and FirstOrDefault updates
            // only the first matching row. It copies isRead and isReadUpload and returns that
            // row's comm_trans_id, or 0 when none matches.
            lock (locker)
            {
                // update if id already exists

                eCommunicationsLocal eCommunication = database.Table<eCommunicationsLocal>()
                    .FirstOrDefault(x => x.communication_id == communication.communication_id);
                if (eCommunication != null)
                {
                    if (eCommunication != null)
                    {
                        eCommunication.isRead = communication.isRead;
                        eCommunication.isReadUpload = communication.isReadUpload;
                        database.Update(eCommunication);
                        return (eCommunication.comm_trans_id);
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Update Read Status
        /// </summary>
        /// <param name="communication"></param>
        /// <returns></returns>
        public int Modify_eCommunication_Read(eCommunicationsLocal communication)
        {
            // Records that a communication was opened: it stores the local content path and copies
            // the incoming isRead value onto the stored row.
            lock (locker)
            {
                // update if id already exists

                eCommunicationsLocal eCommunication = database.Table<eCommunicationsLocal>()
                    .FirstOrDefault(x => x.comm_trans_id == communication.comm_trans_id);
                if (eCommunication != null)
                {
                    if (eCommunication != null)
                    {
                        eCommunication.content_url_local = communication.content_url_local;
                        eCommunication.isDownload = communication.isRead;
                        eCommunication.isRead = communication.isRead;
                        // Resetting isReadUpload to 'N' puts the row back into the set that
                        // Get_eCommunications_Reads returns, once isRead is 'Y', so the read
                        // status is uploaded again.
                        eCommunication.isReadUpload = "N";
                        
                        database.Update(eCommunication);
                        return (eCommunication.comm_trans_id);
                    }
                    else 
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
        }

       

        #endregion

    }
}
