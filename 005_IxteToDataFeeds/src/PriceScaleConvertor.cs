/*
 * Maps a price scale code to a numeric factor through one static switch that keeps no state. Any
 * code without a case falls back to 0.01.
 */
namespace IxteTo.DataFeeds
{
    public class PriceScaleConvertor
    {
        /// <summary>
        /// Returns the factor for the given code. No instance is needed because the method reads no
        /// fields.
        /// </summary>
        public static double GetNumberFromCode(PriceScaleCodes code)
        {
            // This is the default when no case matches, such as an enum value outside the listed
            // members, and it equals the BASECODE_M result.
            double result = 0.01;

            switch (code)
            {
                case PriceScaleCodes.BASECODE_U:
                    // U and S have values of their own that fit neither the halving series nor the
                    // decimal series below.
                    result = 0.0390625;
                    break;

                case PriceScaleCodes.BASECODE_S:
                    result = 0.034375;
                    break;

                case PriceScaleCodes.BASECODE_F:
                    // F through L halve at each step, from 0.5 down to 0.015625, which is 0.03125
                    // / 2.
                    result = 0.5;
                    break;

                case PriceScaleCodes.BASECODE_G:
                    result = 0.25;
                    break;

                case PriceScaleCodes.BASECODE_H:
                    result = 0.125;
                    break;

                case PriceScaleCodes.BASECODE_J:
                    result = 0.0625;
                    break;

                case PriceScaleCodes.BASECODE_K:
                    result = 0.03125;
                    break;

                case PriceScaleCodes.BASECODE_L:
                    result = 0.015625;
                    break;

                case PriceScaleCodes.BASECODE_A:
                    result = 10000;
                    break;

                case PriceScaleCodes.BASECODE_B:
                    result = 1000;
                    break;

                case PriceScaleCodes.BASECODE_C:
                    result = 100;
                    break;

                case PriceScaleCodes.BASECODE_D:
                    result = 10;
                    break;

                case PriceScaleCodes.BASECODE_E:
                    result = 1;
                    break;

                case PriceScaleCodes.BASECODE_I:
                    result = 0.1;
                    break;

                case PriceScaleCodes.BASECODE_M:
                    result = 0.01;
                    break;

                case PriceScaleCodes.BASECODE_N:
                    result = 0.001;
                    break;

                case PriceScaleCodes.BASECODE_O:
                    result = 0.0001;
                    break;

                case PriceScaleCodes.BASECODE_P:
                    result = 0.00001;
                    break;
            }

            // Only one case can match, so result holds either that case's factor or the 0.01
            // default.
            return result;
        }
    }
}
