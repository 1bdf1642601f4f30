/*
 * Returns the session tag with a list of NewsItem entries.
 */
using drarolix.Models.Base;
using drarolix.Models.Interfases;
using System.Collections.Generic;

namespace drarolix.Models.Response
{
    public class NewsResponse : IResponse
    {
        public BaseCallInfo SessionTag { get; set; }
        public List<NewsItem> News { get; set; }
    }
}
