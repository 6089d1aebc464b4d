using System;
using System.IO;
using Xunit;

namespace GPR.Tests
{
	/// <summary>
	/// Testovi forme; dijele staticka polja forme pa se ne izvode paralelno
	/// </summary>
	public class FormaTests
	{
		/// <summary>
		/// Poziva Main kao sto ga poziva runtime i vraca ispis na konzolu
		/// </summary>
		private static string PokreniMain(params string[] args)
		{
			TextWriter stari = Console.Out;
			StringWriter ispis = new StringWriter();
			Console.SetOut(ispis);
			try
			{
				typeof(Forma).Assembly.EntryPoint.Invoke(null, new object[] { args });
			}
			finally
			{
				Console.SetOut(stari);
			}
			return ispis.ToString();
		}

		[Fact]
		public void MainOdbijaPozivBezDatotekeIliSNepostojecomDatotekom()
		{
			Assert.Equal("Greska: ulazna datoteka nije zadana!" + Environment.NewLine +
				"Primjer koristenja: prikaz ulazna.txt" + Environment.NewLine, PokreniMain());
			string ime = Path.Combine(Path.GetTempPath(), "nema-" + Guid.NewGuid() + ".txt");
			Assert.Equal("Greska: datoteka " + ime + " ne postoji!" + Environment.NewLine,
				PokreniMain(ime));
		}
	}
}
