/*
 * Async store of NotificationItem records that can read all of them, insert one and change one's
 * view status.
 */
using drarolix.Models.Base;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace drarolix.Services
{
    public interface ISqliteService
    {
        Task<IList<NotificationItem>> GetAll();
        Task Insert( NotificationItem Item);
        Task ChangeViewStatus(NotificationItem Item);
        
    }

}
