namespace WebApplication.Helper;

public static class Roman
{
    public static string ToRomanNumeral(int number) => number > 9 ? "X" + ToRomanNumeral(number - 10) : new[] { "", "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX" }[number];
}
