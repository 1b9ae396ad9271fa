namespace Bill.Business.Core
{
    /// <summary>
    /// Social networks a store can link to, parsed from the server's type name; UNKNOWN is the
    /// first member, so it is the default value.
    /// </summary>
    public enum SocialNetworkType
    {
        UNKNOWN,
        FACEBOOK,
        INSTAGRAM,
        PINTEREST,
        TWITTER,
        TIKTOK
    }
}
