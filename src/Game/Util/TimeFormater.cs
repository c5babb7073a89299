/*
 * Formats a time in seconds as mm:ss, optionally with hundredths.
 */
namespace Game.Util {
    public class TimeFormater {

        public static string Format(float time, bool useFloat = false) {
            // Fractions are truncated, not rounded: 125.678 gives "02:05", or "02:05.67" with
            // useFloat. D2 is only a minimum width, so 100 minutes or more print three digits.
            int minute = ((int) time) / 60;
            int second = ((int) time) % 60;
            if (useFloat) {
                int hundredths = (int) ((time % 1) * 100);
                return minute.ToString("D2") + ":" + second.ToString("D2") + "." + hundredths.ToString("D2");
            }
            return minute.ToString("D2") + ":" + second.ToString("D2");
        }

    }

}
