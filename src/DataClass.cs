/*
 * Declares a plain container of per-phase voltage and current phase and amplitude fields, byte
 * fields beside them, and an output power value.
 */
namespace CalibrationTools
{
    public class DataClass
    {
        /// <summary>
        /// Initialised with each DataClass, so this field is never null until something reassigns
        /// it.
        /// </summary>
        SetPower setPower = new SetPower();

        public class SetPower
        {
            public int UCPhase;
            public int UBPhase;
            public int UAPhase;
            public int ICPhase;
            public int IBPhase;
            public int IAPhase;
            public byte LogoCode;
            public int CVoltageAmplitude;
            public byte FCH_C;
            public int BVoltageAmplitude;
            public byte FCH_B;
            public int AVoltageAmplitude;
            public byte FCH_A;
            public int AmplitudeCurrent_C;
            public byte FAH_C;
            public int AmplitudeCurrent_B;
            public byte FAH_B;
            public int AmplitudeCurrent_A;
            public byte FAH_A;
            public int OutputPower;
        }
    }
}
