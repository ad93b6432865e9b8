 using System;


namespace PluginCommon
{
    /// <summary>
    /// 数组成员的数据结构。
    /// 其中m_fPrecision表示一个小数点位的精度，
    /// m_lDenominator表示这个精度下每个数点位应该用几个二进制小数位来表示。
    /// </summary>
    class SPriceScaleItem
    {
        public double m_fPrecision;
        public long m_lDenominator;
        public SPriceScaleItem() { }
        public SPriceScaleItem(double _p, long _d)
        {
            m_fPrecision = _p;
            m_lDenominator = _d;
        }
    }

    /// <summary>
    /// 内部工具类。
    /// 用来查询每个价格精度下小数点后面最极端的精度值。
    /// 例如1/2精度，能表示0.1234。本应该表示0.1234567，但只保留到百万分之一。
    /// 所以1/2的最极端精度为0.123457。
    /// </summary>
    class CMaxFractionPart
    {
        static uint[] m_MaxFractionPart = new uint[]
		{
			0,	//A
			0,	//B
			0,	//C
			0,	//D
			0,	//E
			3,	//F
			3,	//G
			3,	//H
			0,	//I
			5,	//J
			5,	//K
			5,	//L
			0,	//M
			0,	//N
			0,	//O
			0,	//P
			7,	//Q
			7,	//R
			7,	//S
			7,	//T
			8,	//U
			7,	//V
			0,	//W
			7,	//X
			7,	//Y
			0,	//Z
		};
        /// <summary>
        /// The code is a letter, lowercase or uppercase, matched to the same row; any other code
        /// gives 0.
        /// </summary>
        public static uint GetMaxFractionPart(long lPriceScale)
        {
            // Uppercase codes come out negative here, so they fall through to the second check.
            long i = (lPriceScale - (long)'a');
            if ((i >= 0) && (i < m_MaxFractionPart.Length))
            {
                return m_MaxFractionPart[i];
            }
            i = (lPriceScale - (long)'A');
            if ((i >= 0) && (i < m_MaxFractionPart.Length))
            {
                return m_MaxFractionPart[i];
            }
            return 0;
        }
    }

    /// <summary>
    /// 内部工具类。
    /// 通过字母编码查询价格精度表格。
    /// </summary>
    class CPriceScaleTable
    {
        //字母代表的数值。a是0，b是1，以此类推
        //用于Fractional转化为Decimal的数组
        static double[] afRoundTable = new double[] { 1.0, 0.1, 0.01, 0.001, 0.0001, 0.00001, 0.000001, 0.0000001, 0.00000001, 0.000000001 };
        /// <summary>
        /// Row index is the letter offset from 'a'. A denominator of 0 marks a plain decimal scale;
        /// a positive one is the fraction base, e.g. 'h' steps by 0.125 with denominator 8.
        /// </summary>
        static SPriceScaleItem[] m_PriceScaleTable = new SPriceScaleItem[]{
			new SPriceScaleItem(10000,	0),					//0 - a
			new SPriceScaleItem(1000,		0),					//1 - b
			new SPriceScaleItem(100,		0),					//2 - c
			new SPriceScaleItem(10,		0),					//3 - d
			new SPriceScaleItem(1,		0),					//4 - e
			new SPriceScaleItem(0.5,		2),					//5 - f
			new SPriceScaleItem(0.25,	4),					//6 - g
			new SPriceScaleItem(0.125,	8),					//7 - h
			new SPriceScaleItem(0.1, 		0),					//8 - i
			new SPriceScaleItem(0.0625,	16),					//9 - j
			new SPriceScaleItem(0.03125,	32),					//10 - k
			new SPriceScaleItem(0.015625,	64),					//11 - l
			new SPriceScaleItem(0.01, 	0),					//12 - m
			new SPriceScaleItem(0.001,	0),					//13 - n
			new SPriceScaleItem(0.0001,	0),					//14 - o
			new SPriceScaleItem(0.00001,	0),					//15 - p
			new SPriceScaleItem(0.0078125,	128),					//16 - q
			new SPriceScaleItem(0.00390625,256),				//17 - r
			new SPriceScaleItem(0.003125,	32),				//18 - s
			new SPriceScaleItem(0.025,	10),					//19 - t
			new SPriceScaleItem(0.0078125,	32),					//20 - u
			new SPriceScaleItem(0.0015625,64),					//21 - v
			new SPriceScaleItem(0.000001,	0),					//22 - w
			new SPriceScaleItem(0.015625,	32),					//23 - x
			new SPriceScaleItem(0.0078125,64),					//24 - y
			new SPriceScaleItem(0.001,	0),					//25 - z
		};
        /// <summary>
        /// Returns null for codes outside a-z/A-Z, which callers treat as "no scale".
        /// </summary>
        public static SPriceScaleItem GetPriceScale(long lPriceScale)
        {
            //小写字母。
            long i = (lPriceScale - (long)'a');
            if ((i >= 0) && (i < m_PriceScaleTable.Length))
            {
                return m_PriceScaleTable[i];
            }
            //大写字母。
            i = (lPriceScale - (long)'A');
            if ((i >= 0) && (i < m_PriceScaleTable.Length))
            {
                return m_PriceScaleTable[i];
            }
            return null;
        }
    }

    /// <summary>
    /// 整数分数
    /// </summary>
    public class DoubleToFractional
    {
        /// <summary>
        /// 转化为分数
        /// </summary>
        /// <param name="_decimal">带转化的小数</param>
        /// <param name="lPriceScaleCode">分数代码</param>
        public static double ToFractional(double _decimal, long lPriceScaleCode, int _min_move)
        {
            // Result stays 0 if an exception is caught below, e.g. a zero _min_move.
            double result = 0;

            try
            {
                // The magnitude is rounded first; the sign is reapplied only on the no-denominator
                // path.
                double fractional = Round(System.Math.Abs(_decimal), _min_move, lPriceScaleCode) ; //对该数进行数点位控制的圆整。

                SPriceScaleItem iPriceScale = CPriceScaleTable.GetPriceScale(lPriceScaleCode);
                    
                // Decimal scales and unknown codes skip fraction encoding and return the rounded
                // value with its sign.
                if (null == iPriceScale || 0 >= iPriceScale.m_lDenominator)
                {//未找到对应的分数值，
                    return _ToSimpleStringFixDigits(_decimal < 0 ? -fractional : fractional, false);
                }

                if (0.0 == fractional)
                {
                    return 0;
                }
                // Example with 'h', min move 1: 10.375 rounds to 10.375, integral 10, fraction
                // 0.375, numerator 0.375 * 8 = 3.
                double m_numerator = iPriceScale.m_lDenominator;
                double lIntegral = System.Math.Floor(fractional);	//Fractional 的整数部分
                double dFrac = fractional - lIntegral;	//Fractional 的小数部分 

                double frationalCode = dFrac * m_numerator;
                frationalCode = Round(frationalCode, _min_move ,lPriceScaleCode); //对该数进行数点位控制的圆整。

                int iTemp = 1; //记录不同小数统一为整数后，小数减少一位需要除以的倍数
                // iTemp becomes the smallest power of ten not below the denominator: 8 gives 10,
                // 32 gives 100, 256 gives 1000.
                while (iTemp < m_numerator)
                {
                    iTemp *= 10;
                }
                // The numerator is written as decimal digits after the point: 3 / 10 gives 10.3,
                // meaning 10 and 3/8.
                frationalCode /= iTemp;

                result = lIntegral + frationalCode;

                // process for fix 102,d5; 109,q5; 115.5,h5
                string strFac;
                // For 'u' a numerator with a quarter (e.g. 12.25/32 gives .1225) is shortened when
                // exactly four decimals end in 25 or 75, dropping the last 5. ToDecimal puts that
                // 5 back. The separator check covers both '.' and ',' because ToString follows the
                // current culture.
                if (lPriceScaleCode == 'u')
                {
                    strFac = result.ToString();
                    if (strFac[strFac.Length - 1] == '5')
                    {
                        if (strFac[strFac.Length - 5] == ',' || strFac[strFac.Length - 5] == '.')
                        {
                            if (strFac[strFac.Length - 2]=='2' || strFac[strFac.Length-2]=='7')
                            {
                                strFac = strFac.Substring(0,strFac.Length -1);

                                result =Convert.ToDouble(strFac);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SiAuto.Main.LogException(ex);
            }

            return result;
        }

        /// <summary>
        /// 将数据圆滑到最相近的精度值
        /// 未找到价格精度时返回原值
        /// </summary>
        private static double Round(double fValue, int _min_move, long lPriceScaleCode)
        {
            // An unknown code leaves the value unrounded.
            SPriceScaleItem m_pSPriceScale = CPriceScaleTable.GetPriceScale(lPriceScaleCode);
            if (null != m_pSPriceScale)
            {
                return _Round(fValue, m_pSPriceScale.m_fPrecision, _min_move);
            }
            return fValue;
        }
        /// <summary>
        /// 对该数进行数点控制的圆整。
        /// </summary>
        private static double _Round(double fValue, double fPrecision, int _min_move)
        {
            // The value is counted in precision steps, then snapped to a multiple of _min_move
            // steps; _min_move of 0 throws DivideByZeroException.
            double fTemp = fValue / fPrecision;
            double fReturn = 0;
            bool bUp = (0d <= fTemp);
            if (!bUp)
            {
                fTemp = System.Math.Abs(fTemp);
            }
            // Integer division truncates down to a whole multiple of _min_move.
            long lBase = (long)fTemp / _min_move * _min_move;
            fReturn = lBase;

            // Ties go up. Example: precision 0.125, min move 2, 10.3 is 82.4 steps, base 82,
            // distance 0.4 down vs 1.6 up, so 82 steps gives 10.25.
            if ((fTemp - lBase) >= (lBase + (long)_min_move - fTemp))
            {
                fReturn = lBase + _min_move;
            }

            if (!bUp)
            {
                fReturn = -1;
            }
            return fPrecision * fReturn;
        }
        /// <summary>
        /// 直接返回数值。
        /// </summary>
        private static double _ToSimpleStringFixDigits(double fValue, bool bSplitGroup)
        {
            double f = fValue;
            //直接输出。
            return f;
        }

        /// <summary>
        /// 转化为小数
        /// </summary>
        public static double ToDecimal(double _fractional, long lPriceScaleCode, int _min_move)
        {
            double result = 0;
            try
            {
                // The digits after the point hold the numerator, as ToFractional writes them.
                double lIntegral = System.Math.Floor(_fractional);	//Fractional 的整数部分
                double fracCode = _fractional - lIntegral;	//分子
                SPriceScaleItem iPriceScale = CPriceScaleTable.GetPriceScale(lPriceScaleCode);


                if (iPriceScale.m_lDenominator <= 0)
                {
                    result = _fractional;
                }
                else if (iPriceScale.m_fPrecision > 0)
                {
                    //process for fix 102,d5; 109,q5; 115.5,h5  (add 5 for fix the round problem)
                    string strFac;
                    // Restores the 5 that ToFractional drops for 'u' when three decimals end in 2
                    // or 7, so .1225 is read back instead of .122.
                    if (lPriceScaleCode == 'u')
                    {
                        strFac = _fractional.ToString();
                        if ((strFac[strFac.Length - 1] == '2' ||  strFac[strFac.Length - 1] == '7') && strFac.Length >= 4
                            && (strFac[strFac.Length - 4] == '.' || strFac[strFac.Length - 4] == ','))
                        {
                            strFac = strFac + '5';

                            double dt = Convert.ToDouble(strFac);

                            lIntegral = System.Math.Floor(dt);	//Fractional 的整数部分
                            fracCode = dt - lIntegral;	//分子
                        }
                    }

                    // Same power of ten as in ToFractional, so the conversion reverses it.
                    int iTemp = 1; //记录不同小数统一为整数后，小数减少一位需要除以的倍数
                    while (iTemp < iPriceScale.m_lDenominator)
                    {
                        iTemp *= 10;
                    }

                    // Example with 'h': 10.3 gives 0.3 * 10 / 8 = 0.375, so 10.375 (subject to
                    // floating-point error in the fraction).
                    result = lIntegral + (fracCode * iTemp) / iPriceScale.m_lDenominator;
                }
            }
            catch (Exception ex)
            {
                // On any exception the result stays 0 after logging.
                SiAuto.Main.LogException(ex);
            }

            return result;
        }
    }
}
