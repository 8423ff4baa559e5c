using System;

namespace TalvaVio.Interfaces
{
    /// <summary>
    /// Implemented by the platform head and resolved through DependencyService.
    /// </summary>
    public interface INotificationManager
    {
        event EventHandler NotificationReceived;

        void SendNotification(string title, string message, DateTime? notifyTime = null);
    }
}
