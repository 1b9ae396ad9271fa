/*
 * Display wrapper for one news item that copies NewsResponse fields and adds two flags for the
 * view.
 */
using Bill.Business.Models.Home;

namespace Bill.Models.Home
{
    public class NewsItemViewModel
    {
        public NewsItemViewModel(NewsResponse newsResponse)
        {
            Id = newsResponse.Id;
            Title = newsResponse.Title;
            UrlImage = newsResponse.UrlImage;
            Text = newsResponse.Text;
            UrlNavigation = newsResponse.UrlNavigation;
        }

        public int Id { get; set; }

       public string Title { get; set; }

       public string UrlImage { get; set; }

       /// <summary>
       /// A whitespace-only UrlImage counts as no image.
       /// </summary>
       public bool GotImage => !string.IsNullOrWhiteSpace(UrlImage);

       /// <summary>
       /// The constructor does not set this, so it stays 0 unless it is assigned later.
       /// </summary>
       public int Picture_type { get; set; }

       public string Text { get; set; }

       public string UrlNavigation { get; set; }

       /// <summary>
       /// Only null or empty counts as missing here, so a whitespace-only link still reports true.
       /// </summary>
       public bool HasUrlNavigation => !string.IsNullOrEmpty(UrlNavigation);
    }
}
