using System.Data;

namespace FTInterfaces
{
    /// <summary>
    /// What a business-layer call returns: its rows, and whether it found any.
    /// </summary>
    public class GenericResponse
    {
        public DataSet ResponseDataset { get; set; }
        public bool ResponseStatus { get; set; }
    }

    /// <summary>Features granted to user groups (table GroupFeature).</summary>
    public enum Feature
    {
        VIEWIPO = 1,
        APPLYIPO = 2,
        APPLYBOND = 3,
        IPOSERIALNOLINK = 4,
        BONDSERIALNOLINK = 5,
        VIEWBOND = 6
    }

    public class FTEnums
    {
        public enum OfferType
        {
            IPO = 1,
            FPO = 2,
            BuyBack = 3
        }
    }
}
