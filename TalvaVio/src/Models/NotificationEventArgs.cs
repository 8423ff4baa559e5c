/*
 * Event data carrying a title and a message for a notification.
 */
using System;

namespace TalvaVio.Models
{
    public class NotificationEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }
    }
}
