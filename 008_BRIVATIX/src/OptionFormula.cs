using System;


namespace BRIVATIX
{
	public sealed class OptionFormula
	{
        /// <summary>
        /// 標準常態分佈機率密度
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
		public static double ND(double x)
		{
			// Standard normal density, exp(-x²/2)/√(2π); for example ND(0) is about 0.3989.
			return Math.Exp(-(Math.Pow(x, 2) / 2)) / Math.Sqrt(2 * Math.PI);
		}
        /// <summary>
        /// 標準常態分配機率
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static double CND(double x)
        {
            double L, K;
            // Only |x| goes into the polynomial, and the symmetry N(-x) = 1 - N(x) gives the
            // negative side at the end.
            L = (x > 0) ? x : (-x);
            // The K-polynomial below is a fixed approximation to the normal cumulative
            // distribution, with coefficients shared with the density above.
            K = 1 / (1 + 0.2316419 * L);


            double res = 1 - ND(L) * (0.31938153 * K - 0.356563782 * Math.Pow(K, 2)
             + 1.781477937 * Math.Pow(K, 3) - 1.821255978 * Math.Pow(K, 4) + 1.330274429 * Math.Pow(K, 5));
            // At x == 0 this takes the else branch and returns 1 - res, which for L = 0 still
            // comes to about 0.5.
            if (x > 0)
                return res;
            else
                return 1 - res;
        }

        /// <summary>
        /// Delta
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="S"></param>
        /// <param name="X"></param>
        /// <param name="T"></param>
        /// <param name="b"></param>
        /// <param name="r"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public static double getDelta(OptionType flag, double S, double X, double T, double b, double r, double v)
        {
            // Non-positive volatility, time or spot, or a zero strike, would make the log or the
            // √T divisor undefined, so every such case gives 0 instead of NaN or infinity.
            if (v <= 0 || T <= 0 || X == 0 || S <= 0) return 0;
            // b is the cost-of-carry; with b = r this is the plain stock model and exp((b-r)T)
            // becomes 1.
            double d1 = (Math.Log(S / X) + ((b + Math.Pow(v, 2) / 2) * T)) / ((v * Math.Sqrt(T)));
            double result;
            if (flag == OptionType.Call)
            {
                result = Math.Exp((b - r) * T) * CND(d1);
            }
            else
            {
                // A put delta is the call delta minus the carry factor, so it always lies between
                // -exp((b-r)T) and 0.
                result = Math.Exp((b - r) * T) * (CND(d1) - 1);
            }
            return result;
        }

        /// <summary>
		/// Call OPTION槓桿
		/// </summary>
		/// <param name="S"></param>
		/// <param name="X"></param>
		/// <param name="T"></param>
		/// <param name="b"></param>
		/// <param name="r"></param>
		/// <param name="v"></param>
		/// <param name="call"></param>
		/// <returns></returns>
		public static double getCallLambda(double S, double X, double T, double b, double r, double v, double call)
		{
			// A zero option premium would divide by zero, so the sentinel 999999 stands in for
			// unbounded leverage. Example: delta 0.5, S 100 and call 5 give 10.
			return call == 0 ? 999999 : getDelta(OptionType.Call, S, X, T, b, r, v) * S / call;
		}

		/// <summary>
        /// Put OPTION槓桿
		/// </summary>
		/// <param name="S"></param>
		/// <param name="X"></param>
		/// <param name="T"></param>
		/// <param name="b"></param>
		/// <param name="r"></param>
		/// <param name="v"></param>
		/// <param name="put"></param>
		/// <returns></returns>
		public static double getPutLambda(double S, double X, double T, double b, double r, double v, double put)
		{
			// The put delta is negative, so put leverage comes out negative; a zero premium gives
			// the same 999999 sentinel.
			return put == 0 ? 999999 : getDelta(OptionType.Put, S, X, T, b, r, v) * S / put;
		}

        /// <summary>
        /// Gamma
        /// </summary>
        /// <param name="S"></param>
        /// <param name="X"></param>
        /// <param name="T"></param>
        /// <param name="b"></param>
        /// <param name="r"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public static double getGamma(double S, double X, double T, double b, double r, double v)
        {
            if (v <= 0 || T <= 0 || X == 0 || S <= 0) return 0;
            double d1 = (Math.Log(S / X) + ((b + Math.Pow(v, 2) / 2) * T)) / ((v * Math.Sqrt(T)));
            // Gamma is the same for calls and puts, so it takes no OptionType.
            double result = ND(d1) * Math.Exp((b - r) * T) / (S * v * Math.Sqrt(T));
            return result;
        }

		/// <summary>
        /// Vega = delta理論價格/delta波動度target (κ)
		/// </summary>
		/// <param name="S"></param>
		/// <param name="X"></param>
		/// <param name="T"></param>
		/// <param name="b"></param>
		/// <param name="r"></param>
		/// <param name="v"></param>
		/// <returns></returns>
        public static double getVega(double S, double X, double T, double b, double r, double v)
        {
            if (v <= 0 || T <= 0 || X == 0 || S <= 0) return 0;
            double d1 = (Math.Log(S / X) + ((b + Math.Pow(v, 2) / 2) * T)) / ((v * Math.Sqrt(T)));
            // This is per unit of volatility, not per percentage point; the implied-volatility
            // solvers below depend on that scale for their Newton step.
            double result = (S * ND(d1) * Math.Exp((b - r) * T) * Math.Sqrt(T));
            return result;
        }

        /// <summary>
        /// Theta
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="S"></param>
        /// <param name="X"></param>
        /// <param name="T"></param>
        /// <param name="b"></param>
        /// <param name="r"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public static double getTheta(OptionType flag, double S, double X, double T, double b, double r, double v)
        {
            if (v <= 0 || T <= 0 || X == 0 || S <= 0) return 0;
            double d1 = (Math.Log(S / X) + ((b + Math.Pow(v, 2) / 2) * T)) / ((v * Math.Sqrt(T)));
            double d2 = d1 - v * Math.Sqrt(T);
            double result;
            if (flag == OptionType.Call)
            {
                // The three terms are time decay of the time value, the carry drift on the spot,
                // and the discounting of the strike. The result is per year of T.
                result =
                (-S * Math.Exp((b - r) * T) * ND(d1) * v) / (2 * Math.Sqrt(T))
                - (b - r) * S * Math.Exp((b - r) * T) * CND(d1)
                - r * X * Math.Exp(-r * T) * CND(d2);
            }
            else
            {
                result =
                (-S * Math.Exp((b - r) * T) * ND(d1) * v) / (2 * Math.Sqrt(T))
                + (b - r) * S * Math.Exp((b - r) * T) * CND(-d1)
                + r * X * Math.Exp(-r * T) * CND(-d2);
            }
            return result;
        }

        /// <summary>
        /// CallRho = 無風險利率利得
        /// </summary>
        /// <param name="S"></param>
        /// <param name="X"></param>
        /// <param name="T"></param>
        /// <param name="b"></param>
        /// <param name="r"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public static double getCallRho(double S, double X, double T, double b, double r, double v)
        {
            if (v <= 0 || T <= 0 || X == 0 || S <= 0) return 0;
            double d2 = ((Math.Log(S / X) + ((b + Math.Pow(v, 2) / 2) * T)) / ((v * Math.Sqrt(T)))) - v * Math.Sqrt(T);
            double result;
            // With b == 0 the futures-option rho is -T times the premium. That premium is rounded
            // to 2 decimals, so this branch carries that rounding.
            if (b == 0)
            {
                // It calls the pricing function, which returns 0 on its own guard cases; those are
                // already excluded by the check above.
                result = -T * getGeneralBlackScholesCallPrice(S, X, T, b, r, v);
            }
            else
            {
                result = T * X * Math.Exp(-r * T) * CND(d2);
            }
            return result;
        }

        /// <summary>
        /// PutRho = 無風險利率利得
        /// </summary>
        /// <param name="S"></param>
        /// <param name="X"></param>
        /// <param name="T"></param>
        /// <param name="b"></param>
        /// <param name="r"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public static double getPutRho(double S, double X, double T, double b, double r, double v)
        {
            if (v <= 0 || T <= 0 || X == 0 || S <= 0) return 0;
            double d2 = ((Math.Log(S / X) + ((b + Math.Pow(v, 2) / 2) * T)) / ((v * Math.Sqrt(T)))) - v * Math.Sqrt(T);
            double result;
            if (b == 0)
            {
                result = -T * getGeneralBlackScholesPutPrice(S, X, T, b, r, v);
            }
            else
            {
                result = -T * X * Math.Exp(-r * T) * CND(-d2);
            }
            return result;
        }

        /// <summary>
        /// Implied Vol -Call Option Price to Vol
        /// </summary>
        /// <param name="S"></param>
        /// <param name="X"></param>
        /// <param name="T"></param>
        /// <param name="b"></param>
        /// <param name="r"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public static double getCallImplied(double S, double X, double T, double b, double r, double price)
        {
			// This returns 0, not an error, when the expiry is past, the strike is zero or the
			// inputs are NaN. S is not checked for <= 0 here, so Log(S/X) can still go NaN.
			if (T <= 0 || X == 0 || double.IsNaN(S) || double.IsNaN(price)) return 0;

			// The starting guess is √(2·|ln(S/X) + rT| / T). At the money with r = 0 this guess is
			// 0, so the at-the-money approximation √(2π/T)·price/S is used instead.
			double a = Math.Sqrt(Math.Abs(Math.Log(S / X) + r * T)*2/T);
			if (a == 0) a = Math.Sqrt(2 * Math.PI / T) * price / S;

			double p = getGeneralBlackScholesCallPrice(S ,X, T, b, r, a);
			int escapeCount = 100;
			// The loop stops at 0.1% relative error or after 100 Newton steps. A zero price
			// divides by zero in the tolerance test, and NaN makes the test false.
			while (Math.Abs(price - p)/price > 0.001 && escapeCount-- > 0)
			{
				// Newton step: σ -= (model - market) / vega. Because the model price is rounded to
				// cents, convergence is limited for small premiums.
				double next = a - ( p - price ) / getVega(S, X, T, b, r, a);
				a = next > 0 ? next : a / 2;
				p = getGeneralBlackScholesCallPrice(S, X, T, b, r, a);
			}
        	// The result is returned as a percentage with 3 decimals; for example σ = 0.2345678
        	// gives 23.457.
        	return Math.Round(100 * a, 3);   
        }

        /// <summary>
        /// Implied Vol - Option Price to Put Vol
        /// </summary>
        /// <param name="S"></param>
        /// <param name="X"></param>
        /// <param name="T"></param>
        /// <param name="b"></param>
        /// <param name="r"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public static double getPutImplied(double S, double X, double T, double b, double r, double price)
        {
			if (T <= 0 || X == 0 || double.IsNaN(S) || double.IsNaN(price)) return 0;

			// The put solver uses the same starting guess and the same stopping rules as the call
			// solver.
			double a = Math.Sqrt(Math.Abs(Math.Log(S / X) + r * T)*2/T);
			if (a == 0) a = Math.Sqrt(2 * Math.PI / T) * price / S;

			double p = getGeneralBlackScholesPutPrice(S,X, T, b, r, a);
			int escapeCount = 100;
			while (Math.Abs(price - p)/price > 0.001 && escapeCount-- > 0)
			{
				double next = a - (p - price) / getVega(S, X, T, b, r, a);
				a = next > 0 ? next : a / 2;
				p = getGeneralBlackScholesPutPrice(S, X, T, b, r, a);
			}
        	return Math.Round(100 * a, 3);   
        }

        /// <summary>
        /// Black-Scholes 選擇權公式-Call Option Price
        /// </summary>
        /// <param name="S"></param>
        /// <param name="X"></param>
        /// <param name="T"></param>
        /// <param name="b"></param>
        /// <param name="r"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        public static double getGeneralBlackScholesCallPrice(double S, double X, double T, double b, double r, double v)
        {
            // v is not checked here; v <= 0 makes d1 infinite or NaN.
            if (T <= 0 || X == 0 || S <= 0 ) return 0;

            double d1 = (Math.Log(S / X) + ((b + Math.Pow(v, 2) / 2) * T)) / ((v * Math.Sqrt(T)));
            double d2 = d1 - v * Math.Sqrt(T);
            // This is the generalised Black-Scholes price with carry b (b = r for stock, b = 0 for
            // futures). The result is rounded to cents.
            double p = S * Math.Exp((b - r) * T) * CND(d1) - X * Math.Exp(-r * T) * CND(d2);

            return Math.Round(p, 2);
        }

        /// <summary>
        /// Black-Scholes 選擇權公式-Put Option Price
        /// </summary>
        /// <param name="S"></param>
        /// <param name="X"></param>
        /// <param name="T"></param>
        /// <param name="b"></param>
        /// <param name="r"></param>
        /// <param name="v"></param>
        /// <returns></returns>
		public static double getGeneralBlackScholesPutPrice(double S, double X, double T, double b, double r, double v)
		{
			if (T <= 0 || X == 0 || S <= 0) return 0;
			double d1 = (Math.Log(S / X) + ((b + Math.Pow(v, 2) / 2) * T)) / ((v * Math.Sqrt(T)));
			double d2 = d1 - v * Math.Sqrt(T);
			// The put is priced with the mirrored terms N(-d2) and N(-d1), not derived from
			// parity.
			double p = X * Math.Exp(-r * T) * CND(-d2) - S * Math.Exp((b - r) * T) * CND(-d1);
			return Math.Round(p, 2);
        }


        /// <summary>
        /// 平衡價格
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="S"></param>
        /// <param name="X"></param>
        /// <param name="T"></param>
        /// <param name="r"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public static double getPairPrice(OptionType flag, double S, double X, double T, double r, double price)
        {
            // A zero or negative option price returns 0, so the caller cannot tell a missing
            // premium from an off-range input.
            if (price <= 0 || T <= 0 || X == 0 || S <= 0) return 0;

            double result;

            if (flag == OptionType.Call)
            {
                // Put-call parity: the put equivalent of a call is C - S + X·e^(-rT); for example
                // C 15, S 110, X 100, r 0 gives 5.
                result = (price - S + X * Math.Exp(-r * T));
            }
            else
            {
                // Going the other way, the call equivalent of a put is P + S - X·e^(-rT).
                result = (price + S - X * Math.Exp(- r * T));
            }

            return Math.Round(result, 2);
        }
	}
}
