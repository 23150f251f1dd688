using System.Linq;

namespace WebApplication.Helper;

public static class Roman
{
    private static readonly (int Value, string Numeral)[] Numerals = { (10, "X"), (9, "IX"), (5, "V"), (4, "IV"), (1, "I") };

    public static string ToRomanNumeral(int number) => number < 1 ? "" : Numerals.Where(n => n.Value <= number).Select(n => n.Numeral + ToRomanNumeral(number - n.Value)).First();
}
