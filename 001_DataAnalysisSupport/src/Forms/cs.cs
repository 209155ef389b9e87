// Hidden-string holder that the checkout lacks (its byte table is not in the checkout).
// Declared with the members and types its callers need and without any text: every accessor
// throws HiddenStringException, so a job that needs one of these strings stops there.
namespace DataAnalysisSupport.Forms
{
    internal static class cs
    {
        internal static string aha() { throw new HiddenStringException("cs.aha"); }

        internal static string ahb() { throw new HiddenStringException("cs.ahb"); }

        internal static string ahc() { throw new HiddenStringException("cs.ahc"); }

        internal static string ahd() { throw new HiddenStringException("cs.ahd"); }

        internal static string ahe() { throw new HiddenStringException("cs.ahe"); }

        internal static string ahf() { throw new HiddenStringException("cs.ahf"); }

        internal static string ahg() { throw new HiddenStringException("cs.ahg"); }

        internal static string ahw() { throw new HiddenStringException("cs.ahw"); }

        internal static string aia() { throw new HiddenStringException("cs.aia"); }

        internal static string aib() { throw new HiddenStringException("cs.aib"); }

        internal static string aic() { throw new HiddenStringException("cs.aic"); }

        internal static string aid() { throw new HiddenStringException("cs.aid"); }

        internal static string aie() { throw new HiddenStringException("cs.aie"); }

        internal static string aif() { throw new HiddenStringException("cs.aif"); }

        internal static string aig() { throw new HiddenStringException("cs.aig"); }

        internal static string aih() { throw new HiddenStringException("cs.aih"); }

        internal static string aii() { throw new HiddenStringException("cs.aii"); }

        internal static string aij() { throw new HiddenStringException("cs.aij"); }

        internal static string aik() { throw new HiddenStringException("cs.aik"); }

        internal static string ail() { throw new HiddenStringException("cs.ail"); }

        internal static string aim() { throw new HiddenStringException("cs.aim"); }

        internal static string ain() { throw new HiddenStringException("cs.ain"); }

        internal static string aio() { throw new HiddenStringException("cs.aio"); }

        internal static string aiq() { throw new HiddenStringException("cs.aiq"); }

        internal static string air() { throw new HiddenStringException("cs.air"); }

        internal static string ais() { throw new HiddenStringException("cs.ais"); }

        internal static string ait() { throw new HiddenStringException("cs.ait"); }

        internal static string aiu() { throw new HiddenStringException("cs.aiu"); }

        internal static string aiv() { throw new HiddenStringException("cs.aiv"); }

        internal static string aiw() { throw new HiddenStringException("cs.aiw"); }

        internal static string aix() { throw new HiddenStringException("cs.aix"); }

        internal static string ajc() { throw new HiddenStringException("cs.ajc"); }

        internal static string ajr() { throw new HiddenStringException("cs.ajr"); }

        internal static string akl() { throw new HiddenStringException("cs.akl"); }

        internal static string akm() { throw new HiddenStringException("cs.akm"); }

        internal static string aku() { throw new HiddenStringException("cs.aku"); }

        internal static string amp() { throw new HiddenStringException("cs.amp"); }

        internal static string ams() { throw new HiddenStringException("cs.ams"); }

        internal static string are() { throw new HiddenStringException("cs.are"); }

        internal static string arg() { throw new HiddenStringException("cs.arg"); }

        internal static string arh() { throw new HiddenStringException("cs.arh"); }

        internal static string ari() { throw new HiddenStringException("cs.ari"); }

        internal static string arl() { throw new HiddenStringException("cs.arl"); }

        internal static string arm() { throw new HiddenStringException("cs.arm"); }

        internal static string arn() { throw new HiddenStringException("cs.arn"); }

        internal static string aro() { throw new HiddenStringException("cs.aro"); }

        internal static string arp() { throw new HiddenStringException("cs.arp"); }

        internal static string arq() { throw new HiddenStringException("cs.arq"); }

        internal static string arr() { throw new HiddenStringException("cs.arr"); }

        internal static string ars() { throw new HiddenStringException("cs.ars"); }

        internal static string art() { throw new HiddenStringException("cs.art"); }

        internal static string aru() { throw new HiddenStringException("cs.aru"); }

        internal static string arv() { throw new HiddenStringException("cs.arv"); }

        internal static string arw() { throw new HiddenStringException("cs.arw"); }

        internal static string arx() { throw new HiddenStringException("cs.arx"); }

        internal static string ary() { throw new HiddenStringException("cs.ary"); }

        internal static string arz() { throw new HiddenStringException("cs.arz"); }

        internal static string asa() { throw new HiddenStringException("cs.asa"); }

        internal static string A_line_of_title { get { throw new HiddenStringException("cs.A_line_of_title"); } }

        internal static string Checking_of_the_format { get { throw new HiddenStringException("cs.Checking_of_the_format"); } }

    }

    /// <summary>Thrown where a job needs a hidden string that the checkout does not hold.</summary>
    public class HiddenStringException : System.NotSupportedException
    {
        public HiddenStringException(string accessor) : base("Hidden string not in the checkout: " + accessor) { }
    }
}
