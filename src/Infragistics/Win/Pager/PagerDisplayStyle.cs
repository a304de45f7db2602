/*
 * The display styles a pager can take, each fixed to an explicit integer value.
 */
namespace Infragistics.Win.Pager
{
    public enum PagerDisplayStyle
    {
        Standard = 0,
        Office2003 = 1,
        Office2007 = 2,
        Office2010 = 3,
        Office2013 = 4,
        OfficeXP = 5,
        ScenicRibbon = 6,
        VisualStudio2005 = 7,
        WindowsVista = 8,
    }
}
