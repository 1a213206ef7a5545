/*
 * Plain data for one menu entry: an id, a title, an icon and a target Type.
 */
using System;

namespace TeachersApp
{
    public class eMasterPageMenuItem
    {
        public int Id { get; set; }
           
        public string Title { get; set; }
          

        public string Icon { get; set; }
        
        public Type TargetType { get; set; }
    }
}
