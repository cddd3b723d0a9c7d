/*
 * Pairs a URL string with an id and a flag, which can be set through any of four constructors or
 * later through the properties.
 */
namespace AllaVik.Shared.Data
{
    public class RedirectUrl
    {
        public RedirectUrl(int id, string urlString, bool requiredExtCustomization)
        {
            this.id = id;
            this.urlString = urlString;
            this.requiredExtCustomization = requiredExtCustomization;
        }

        /// <summary>
        /// The id is not assigned here, so it stays 0 until the Id setter is used.
        /// </summary>
        public RedirectUrl(string urlString, bool requiredExtCustomization)
        {
            this.urlString = urlString;
            this.requiredExtCustomization = requiredExtCustomization;
        }

        /// <summary>
        /// Both the id and the flag keep their defaults here, 0 and false.
        /// </summary>
        public RedirectUrl(string urlString)
        {
            this.urlString = urlString;
        }

        /// <summary>
        /// Every field keeps its default here, so UrlString is null until it is set through the
        /// property.
        /// </summary>
        public RedirectUrl()
        {
            
        }

        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
	
        private string urlString;

        public string UrlString
        {
            get { return urlString; }
            set { urlString = value; }
        }

        private bool requiredExtCustomization;

        public bool RequiredExtCustomization
        {
            get { return requiredExtCustomization; }
            set { requiredExtCustomization = value; }
        }
        
    }
}
