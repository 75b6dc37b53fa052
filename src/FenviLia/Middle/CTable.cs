/*
 * Names the measurement table and lists its column names as enum members; member order fixes their
 * ordinals, e.g. me_Time is 1.
 */
namespace JallaLor
{
    public class CTable
    {
        /// <summary>
        /// Table Name
        /// </summary>
        public const string NAME_MEASURE = "tblMeasure";
    }

    public class CColumn
    {

        /// <summary>
        /// Interface 
        /// </summary>
        public enum tblMeasure
        {
            me_No,
            me_Time,
            me_Viscosity,
            me_Temperature,
            me_Torque,
            me_Spindle,
            me_Speed,
            me_ShearRate,
            me_ShearStress,
            me_SamplingTime,
            me_Density,
            me_KinematicViscosity
        }
    }
}
