// Stand-in for the school's backend: the photo, video, bulk SMS and visitor form paths.
using System;
using System.Collections.Generic;
using System.Globalization;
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
        }
    }
}
