/*
 * Holds one side-menu entry; TargetType starts as this class itself, so the entry opens a page
 * only once it is set.
 */
using System;

namespace TalvaVio
{
    public class AppMasterDetailPageMasterMenuItem
    {
        public AppMasterDetailPageMasterMenuItem()
        {
            TargetType = typeof(AppMasterDetailPageMasterMenuItem);
        }
        public int Id { get; set; }
        public string Title { get; set; }
        public string Image { get; set; }

        public Type TargetType { get; set; }
    }
}
