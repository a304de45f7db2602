/*
 * Part unit system: grams with millimeters, or pounds with inches.
 */
namespace JobManager.CmdTools
{

    public enum PartUnit
    {
        grams_and_millimeters,
        pounds_and_inches,
    }
}
