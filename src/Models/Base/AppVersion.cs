/*
 * Describes one application version: id, name, code and REST API address, plus two integer fields.
 * Its name titles the offline alert in App.CheckOnlineStatus.
 */
namespace drarolix.Models.Base
{
    public class AppVersion
    {
        public int APP_ServerApplicationVersion_Id { get; set; }
        public string ServerApplicationVersion_Name { get; set; }
        public string ServerApplicationVersion_Code { get; set; }
        public string ServerApplicationVersion_RestApiURL { get; set; }
        public int ServerApplicationVersion_IsApproved { get; set; }
        public int ServerApplicationVersion_RequestLatestVersion { get; set; }
    }
}
