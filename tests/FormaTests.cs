/*
 * Tests drive Forma through its real entry point and through controls looked up by name.
 * NapraviFormu writes a four-job, two-processor input to a temporary file, sets the static
 * ImeUlazneDatoteke, constructs the form and then deletes the file. Trake separates job bars from
 * other panel controls by height and sorts them by their numeric text.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
			// Main's output is captured so each test can compare it as one string.
			Console.SetOut(ispis);
			try
			{
				// The argument array is wrapped in an object array because Main takes a single
				// string[] parameter.
				typeof(Forma).Assembly.EntryPoint.Invoke(null, new object[] { args });
			}
			finally
			{
				// Restoring in finally keeps later tests writing to the real console even if Main
				// throws.
				Console.SetOut(stari);
			}
			return ispis.ToString();
		}

		[Fact]
		public void MainOdbijaPozivBezDatotekeIliSNepostojecomDatotekom()
		{
			Assert.Equal("Greska: ulazna datoteka nije zadana!" + Environment.NewLine +
				"Primjer koristenja: prikaz ulazna.txt" + Environment.NewLine, PokreniMain());
			// The Guid makes the file name one that cannot already exist.
			string ime = Path.Combine(Path.GetTempPath(), "nema-" + Guid.NewGuid() + ".txt");
			Assert.Equal("Greska: datoteka " + ime + " ne postoji!" + Environment.NewLine,
				PokreniMain(ime));
		}

		/// <summary>
		/// Pravi formu kao Main: zapisuje ulaznu datoteku, postavlja njeno ime i poziva konstruktor
		/// </summary>
		private static Forma NapraviFormu()
		{
			Forma.ImeUlazneDatoteke = Path.GetTempFileName();
			File.WriteAllText(Forma.ImeUlazneDatoteke, "4 2\n1 0 4\n2 0 3\n1 4 3\n2 3 1\n");
			Forma forma = new Forma();
			// The assertions that follow still pass, which shows the constructor has already read
			// the file.
			File.Delete(Forma.ImeUlazneDatoteke);
			return forma;
		}

		private static T Nadji<T>(Forma forma, string ime) where T : Control
		{
			return (T)forma.Controls.Find(ime, true)[0];
		}

		/// <summary>
		/// Trake poslova poredane po indeksu posla
		/// </summary>
		private static Control[] Trake(Forma forma)
		{
			return Nadji<Panel>(forma, "panelTaskovi").Controls.Cast<Control>()
				.Where(c => c.Height == Forma.VisinaTaska).OrderBy(c => int.Parse(c.Text)).ToArray();
		}

		[Fact]
		public void UcitavanjePopunjavaPodatkeIIscrtavaTrake()
		{
			// The invariant culture makes the percentage use a dot, as in "78.57 %".
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			using (Forma forma = NapraviFormu())
			{
				Assert.Equal("4", Nadji<Label>(forma, "labelBrojTaskova").Text);
				Assert.Equal("2", Nadji<Label>(forma, "labelBrojProcesora").Text);
				Assert.Equal("7", Nadji<Label>(forma, "labelVrijemeZavrsetka").Text);
				// The jobs take 4+3+3+1 = 11 units on 2 processors that finish at 7, and 11/14 ≈
				// 78.57 %.
				Assert.Equal("78.57 %", Nadji<Label>(forma, "labelIskoristenjeProcesora").Text);
				Control[] trake = Trake(forma);
				Assert.Equal(new[] { "1", "2", "3", "4" }, trake.Select(t => t.Text));
				// At 10 pixels per unit, job 3 starts at time 4, giving x 40, and processor 2's
				// row sits 21 pixels down.
				Assert.Equal(new[] { new Point(0, 0), new Point(0, 21), new Point(40, 0), new Point(30, 21) },
					trake.Select(t => t.Location));
				Assert.Equal(new[] { 40, 30, 30, 10 }, trake.Select(t => t.Width));
				Assert.Equal(42, Nadji<Panel>(forma, "panelTaskovi").Height);
			}
		}

		[Fact]
		public void SirinaSkaliraTrakeIRazdjelnike()
		{
			using (Forma forma = NapraviFormu())
			{
				Nadji<NumericUpDown>(forma, "SirinaTaskaUpDown").Value = 2.5m;
				Control traka = Trake(forma)[3];
				// At 2.5 pixels per unit, job 4 (start 3, length 1) is expected at x 8 with width
				// 3, and the 7-unit schedule at 17 pixels.
				Assert.Equal(new Point(8, 21), traka.Location);
				Assert.Equal(3, traka.Width);
				Panel panel = Nadji<Panel>(forma, "panelTaskovi");
				Assert.Equal(17, panel.Width);
				Control[] razdjelnici = panel.Controls.Cast<Control>().Where(c => c.Height != Forma.VisinaTaska).ToArray();
				Assert.Equal(2, razdjelnici.Length);
				Assert.All(razdjelnici, r => Assert.Equal(17, r.Width));
			}
		}

		[Fact]
		public void OznacavanjeSkrivaIPrikazujeIndekse()
		{
			using (Forma forma = NapraviFormu())
			{
				CheckBox indeksi = Nadji<CheckBox>(forma, "checkBoxIndeksiTaskova");
				indeksi.Checked = false;
				// Indices are hidden by giving the text the same colour as the bar.
				Assert.All(Trake(forma), t => Assert.Equal(t.BackColor, t.ForeColor));
				indeksi.Checked = true;
				Assert.All(Trake(forma), t => Assert.Equal(Color.White, t.ForeColor));
			}
		}
	}
}
