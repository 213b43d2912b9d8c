using System.Web.UI.WebControls;

namespace FTWebControl
{
    /// <summary>The product's Label.</summary>
    public class FTWebLabel : Label
    {
    }

    /// <summary>The product's LinkButton.</summary>
    public class FTWebLinkButton : LinkButton
    {
    }
}
