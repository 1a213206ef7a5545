// Stand-in for the school's backend: the communication and home work paths.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;
using static SchoolServer.Api;

namespace SchoolServer
{
    public static class CommunicationRoutes
    {
        public static void Map(Api api)
        {
            var store = api.Store;

            api.Get(Url + "eCommunication/GetMessageCategoryList", request => api.AsUser(request, user =>
                List(store.Rows("categories", ("SchoolId", Q(request, "schoolId"))))));

            api.Get(Url + "eCommunication/GetStudentCategoryList", request => api.AsUser(request, user =>
                List(store.Rows("categories", ("SchoolId", Q(request, "schoolId"))))));
        }
    }
}
