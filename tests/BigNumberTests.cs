/*
 * Checks double_evrac, a number held as a mantissa _Value and a power-of-ten count _ZeroCount, so
 * it can go past the range of double. The tests cover arithmetic, comparisons, rounding, int
 * conversion, and the print forms. Printing uses either letter suffixes or e-notation, chosen by
 * the NumberNotation PlayerPref. One scene test switches the notation from the options popup and
 * checks that it lasts across a save and restart.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// PlayerPrefs are one per process, so the notation test runs apart from the scene tests.
[Collection("Host")]
public class BigNumberTests
{
	/// <summary>
	/// Builds mantissa × 10^zero with the ^ operator, so values past double's range can be made;
	/// Big(3, 400) is 3e400.
	/// </summary>
	static double_evrac Big(double mantissa, int zero)
	{
		double_evrac ten = 10;
		return (ten ^ zero) * mantissa;
	}

	static void AssertNear(double expected, double actual)
	{
		// The tolerance is relative to the expected value, so an expected 0 passes only on an
		// exact match.
		Assert.True(Math.Abs(expected - actual) <= Math.Abs(expected) * 1e-9, expected + " != " + actual);
	}

	[Fact]
	public void SmallNumbersStayPlain()
	{
		double_evrac gold = 250;
		gold = gold * 3 - 50.5;
		Assert.Equal(699.5, gold._Value);
		Assert.Equal(0, gold._ZeroCount);
		// 699.5 / 2798 is exactly 0.25.
		Assert.Equal(0.25, (gold / 2798)._Value);
		Assert.Equal(20, ((double_evrac)100 / 5).ToInt());
	}

	[Fact]
	public void ArithmeticAcrossAndPastDouble()
	{
		double_evrac x1 = 1.14;
		// 1.14^300 ≈ 1.17e17 still fits in a double, but it is held as about 1.17 with 17 zeros.
		AssertNear(Math.Pow(1.14, 300), (x1 ^ 300)._Value * 1e17);
		Assert.Equal(17, (x1 ^ 300)._ZeroCount);
		Assert.Equal(170, (x1 ^ 3000)._ZeroCount);
		AssertNear(Math.Pow(1.14, 3000) / 1e170, (x1 ^ 3000)._Value);

		// log10(1.14) ≈ 0.0569, so 1.14^10000 ≈ 1.11e569, far past double's limit.
		double_evrac big = x1 ^ 10000;
		Assert.Equal(569, big._ZeroCount);
		Assert.True(big._Value >= 1 && big._Value < 10);
		AssertNear(big._Value * big._Value, (big * big)._Value);
		// Squaring adds the exponents, 569 + 569 = 1138, while the mantissa 1.11² stays below 10.
		Assert.Equal(1138, (big * big)._ZeroCount);
		AssertNear(1, (big / big)._Value);
		AssertNear(0.5, (big / (2 * big))._Value);
		Assert.True((big * 2 - big) == big);
		Assert.True(big - big == 0);
		// Adding 1 to a number near 1e569 is far below the mantissa's precision, so the value does
		// not change.
		Assert.True(big + 1 == big);
		AssertNear(big._Value, (big * 10 / 10)._Value);

		// Crossing the double limit and coming back.
		double_evrac edge = 1e308;
		// 1e308 × 1000 would overflow a double, but here it becomes exponent 311.
		edge *= 1000;
		Assert.Equal(311, edge._ZeroCount);
		AssertNear(1e306, (edge / 1e5)._Value * 1e306);
		// 1e311 / 2e296 = 5e14, which is under the plain limit, so the result is back to
		// _ZeroCount 0.
		AssertNear(5e14, (edge / 2e296)._Value);
		Assert.Equal(0, (edge / 2e296)._ZeroCount);

		// Gold minus a larger cost goes negative.
		double_evrac gold = Big(3, 400);
		double_evrac cost = Big(5, 400);
		// 3e400 − 5e400 keeps the exponent and gives the negative mantissa −2.
		double_evrac left = gold - cost;
		AssertNear(-2, left._Value);
		Assert.Equal(400, left._ZeroCount);
		Assert.True(left + cost == gold);
		AssertNear(-0.6, (gold / (0 - cost))._Value);
	}

	[Fact]
	public void Comparisons()
	{
		double_evrac big = Big(1.5, 400);
		double_evrac bigger = Big(2, 400);
		Assert.True(big < bigger && bigger > big && big <= bigger && bigger >= big && big != bigger);
		Assert.True(big > 1e308 && 1e308 < big && big >= 1 && big != 1);
		Assert.True(Big(9, 399) < big && Big(1, 401) > big);
		Assert.True(0 - big < 0 && 0 - bigger < 0 - big && 0 - big < 5 && 5 > 0 - big);
		// 15 × 10^399 normalizes to 1.5 × 10^400, so it equals big and hashes the same.
		Assert.True(big == Big(15, 399) && big.Equals(Big(15, 399)));
		Assert.Equal(big.GetHashCode(), Big(15, 399).GetHashCode());
		double_evrac ten = 10;
		Assert.True(ten >= 10 && ten <= 10.0f && ten == 10 && 9 < ten && ten != 11);
		// Checks the edge at 1e15, where numbers switch to the exponent form.
		Assert.True(Big(1, 15) > 999999999999999 && Big(1, 15) == 1e15);
	}

	static double_evrac Rounded(double value, bool floor)
	{
		double_evrac a = value;
		if (floor)
		{
			a.Floor();
		}
		else
		{
			a.Round();
		}
		return a;
	}

	[Fact]
	public void RoundAndFloor()
	{
		// Halves round away from zero; floor goes down, below zero too.
		Assert.Equal(13, Rounded(12.5, false)._Value);
		Assert.Equal(-3, Rounded(-2.5, false)._Value);
		Assert.Equal(12, Rounded(12.9, true)._Value);
		Assert.Equal(-1, Rounded(-0.5, true)._Value);

		// Rounding past the plain limit moves to the exponent form.
		double_evrac a = Rounded(999999999999999.5, false);
		Assert.Equal(1, a._Value);
		Assert.Equal(15, a._ZeroCount);

		double_evrac big = Big(1.25, 400);
		double_evrac same = big;
		big.normalized(false);
		big.Round();
		big.Floor();
		Assert.True(big == same);
		// ToInt clamps values beyond int's range to int.MaxValue or int.MinValue.
		Assert.Equal(int.MaxValue, big.ToInt());
		Assert.Equal(int.MinValue, (0 - big).ToInt());
	}

	[Fact]
	public void PrintFollowsNotation()
	{
		// A fresh folder: the key is unset, which reads as letters.
		Host.DataPath = Path.Combine(Path.GetTempPath(), "bignum-test-" + Guid.NewGuid().ToString("N"));
		// Below 1000 the value is printed as a whole number, truncated rather than rounded: 999.9
		// prints 999.
		Assert.Equal("999", ((double_evrac)999.9).print());
		// Three significant digits are truncated, so 1239 prints 1.23K.
		Assert.Equal("1.23K", ((double_evrac)1239).print());
		Assert.Equal("45.6M", ((double_evrac)45600000).print());
		Assert.Equal("789B", ((double_evrac)789e9).print());
		Assert.Equal("1.00T", ((double_evrac)1e12).print());
		// After T (1e12), two-letter suffixes start at aa = 1e15 and step by 1e3: az = 1e90, ba =
		// 1e93, zz = 1e2040, then aaa = 1e2043.
		Assert.Equal("117aa", (((double_evrac)1.14) ^ 300).print());
		Assert.Equal("1.00az", Big(1, 90).print());
		Assert.Equal("1.00ba", Big(1, 93).print());
		Assert.Equal("1.00zz", Big(1, 2040).print());
		Assert.Equal("1.00aaa", Big(1, 2043).print());
		Assert.Equal("-2.50K", ((double_evrac)(-2500)).print());

		// Value 1 selects e-notation with two decimals; below 1000 the number stays plain.
		PlayerPrefs.SetInt("NumberNotation", 1);
		Assert.Equal("999", ((double_evrac)999).print());
		Assert.Equal("1.23e3", ((double_evrac)1230).print());
		Assert.Equal("1.23e15", ((double_evrac)1.23e15).print());
		Assert.Equal("1.11e569", (((double_evrac)1.14) ^ 10000).print());
		Assert.Equal("-5.00e400", Big(-5, 400).print());

		PlayerPrefs.SetInt("NumberNotation", 0);
		// (569 − 15) / 3 = 184 remainder 2 gives mantissa 111, and suffix index 184 = 7 × 26 + 2
		// gives h and c.
		Assert.Equal("111hc", (((double_evrac)1.14) ^ 10000).print());
		// Removes the temporary folder made for this test's PlayerPrefs.
		Directory.Delete(Host.DataPath, true);
	}

	[Fact]
	public void NotationSwitchRedrawsTheScreenAndLasts()
	{
		// Key T twice (stage 100 and its gold), R for tokens (ATK in the thousands).
		using GameHost game = GameHost.Playing();
		game.Run("key T\nwait 0.5\nkey T\nkey R\nwait 2");
		// At the start the screen texts use letter notation.
		Assert.Matches(@"^[\d.]+B$", game.Text("Engine/TextGold"));
		Assert.Matches(@"^ATK : [\d.]+K$", game.Text("Engine/TextStage"));
		Assert.Matches(@"^HP : [\d.]+M$", game.Text("Engine/TextMonsterHP"));

		// NotationOff redraws the gold, attack and HP texts in e-notation at once and moves the
		// selection marker to x = 120.
		game.Run("click ButtonOption\nclick NotationOff\nwait 0.2");
		Assert.Matches(@"^\d\.\d\de9$", game.Text("Engine/TextGold"));
		Assert.Matches(@"^ATK : \d\.\d\de3$", game.Text("Engine/TextStage"));
		Assert.Matches(@"^HP : \d\.\d\de8$", game.Text("Engine/TextMonsterHP"));
		Assert.Equal(120f, game.Find("PopupOption/SelectedNotation").transform.localPosition.x);

		// The next start (saved as after a kill) shows the same notation.
		game.Engine.bossManager.SaveGame(0);
		game.Restart();
		game.Run("wait 2");
		Assert.Matches(@"^\d\.\d\de9$", game.Text("Engine/TextGold"));
	}

	[Fact]
	public void PrintThousand()
	{
		// printThousand groups digits with commas and drops the fraction: 1234567.8 prints
		// "1,234,567".
		Assert.Equal("250", ((double_evrac)250).printThousand());
		Assert.Equal("1,000", ((double_evrac)1000).printThousand());
		Assert.Equal("1,234,567", ((double_evrac)1234567.8).printThousand());
	}
}
