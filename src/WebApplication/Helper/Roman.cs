/*
 * Builds Roman numerals by adding one X per ten; e.g. 14 gives "X" + "IV" = "XIV".
 */
namespace WebApplication.Helper;

public static class Roman
{
    public static string ToRomanNumeral(int n) => n > 9 ? "X" + ToRomanNumeral(n - 10) : " I II III IV V VI VII VIII IX".Split(' ')[n];
}
