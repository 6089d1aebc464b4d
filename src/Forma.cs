/*
 * Reads a schedule text file named on the command line and draws it as a chart of jobs on
 * processor rows in a Windows Forms window. Main checks the argument and that the file exists,
 * stores the path in a static field, and then constructs the form. The constructor parses the
 * file, adds one label per job to its processor's row plus a name label and a separator per
 * processor, and fills in the summary figures. Horizontal placement is left to the width handler,
 * which the constructor calls last. Job labels and separators share one panel and are told apart
 * only by their height.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace GPR
{
	/// <summary>
	/// Forma za prikaz rasporeda poslova
	/// </summary>
	public class Forma : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panelGlavni;
		private System.Windows.Forms.Panel panelProcesori;
		private System.Windows.Forms.Panel panelTaskovi;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Each row takes VisinaTaska + Razmak pixels. With 20 and 1, processor 3's row starts at y
		/// = 42 and its separator sits at y = 62.
		/// </summary>
		public static int VisinaTaska = 20;
		public static int Razmak = 1;
		public static string ImeUlazneDatoteke;
		public static decimal SirinaTaska;
		/// <summary>
		/// These two lists are parallel and indexed by job number minus one. The width handler
		/// finds the index by parsing each label's text.
		/// </summary>
		public static ArrayList TrajanjaTaskova;
		public static ArrayList PocetakTaskova;
		public int VrijemeZavrsetka;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label labelBrojTaskova;
		private System.Windows.Forms.Label labelBrojProcesora;
		private System.Windows.Forms.Label labelIskoristenjeProcesora;
		private System.Windows.Forms.Label labelVrijemeZavrsetka;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label labelJedinicnaSirina;
		private System.Windows.Forms.NumericUpDown SirinaTaskaUpDown;
		private System.Windows.Forms.CheckBox checkBoxIndeksiTaskova;

		/// <summary>
		/// Konstruktor forme: ucitava ulaznu datoteku i iscrtava raspored poslova
		/// </summary>
		public Forma()
		{
			InitializeComponent();
			// ImeUlazneDatoteke must already be set by Main before the form is constructed.
			StreamReader citac = new StreamReader(ImeUlazneDatoteke);
			// First line: number of jobs and of processors
			string[] podaci = citac.ReadLine().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			int brojTaskova = int.Parse(podaci[0]);
			int brojProcesora = int.Parse(podaci[1]);
			PocetakTaskova = new ArrayList();
			TrajanjaTaskova = new ArrayList();
			VrijemeZavrsetka = 0;
			int ukupnoTrajanje = 0;
			for (int i = 1; i <= brojTaskova; i++)
			{
				// Each job: processor (1-based), start time, duration
				podaci = citac.ReadLine().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				int procesor = int.Parse(podaci[0]);
				int pocetak = int.Parse(podaci[1]);
				int trajanje = int.Parse(podaci[2]);
				PocetakTaskova.Add(pocetak);
				TrajanjaTaskova.Add(trajanje);
				ukupnoTrajanje += trajanje;
				VrijemeZavrsetka = Math.Max(VrijemeZavrsetka, pocetak + trajanje);
				// X and width are set by SirinaTaskaUpDown_ValueChanged below
				Label task = new Label();
				// The 1-based index is stored as text and parsed back in both handlers, so it must
				// stay numeric even when hidden.
				task.Text = i.ToString();
				task.Location = new Point(0, (procesor - 1) * (VisinaTaska + Razmak));
				task.Height = VisinaTaska;
				task.ForeColor = Color.White;
				// Jobs take the colour of the unit-width sample, so the sample reads as one time
				// unit of a job.
				task.BackColor = labelJedinicnaSirina.BackColor;
				panelTaskovi.Controls.Add(task);
			}
			citac.Close();
			for (int j = 1; j <= brojProcesora; j++)
			{
				Label procesor = new Label();
				procesor.Text = "P" + j;
				procesor.ForeColor = Color.White;
				procesor.Location = new Point(0, (j - 1) * (VisinaTaska + Razmak));
				procesor.Size = new Size(panelProcesori.Width, VisinaTaska);
				panelProcesori.Controls.Add(procesor);
				// Separator under the row; its width is set with the whole schedule width
				Label razdjelnik = new Label();
				razdjelnik.BackColor = Color.Black;
				// The separator is placed on the last pixel line of row j.
				razdjelnik.Location = new Point(0, j * (VisinaTaska + Razmak) - Razmak);
				razdjelnik.Height = Razmak;
				panelTaskovi.Controls.Add(razdjelnik);
			}
			panelTaskovi.Height = brojProcesora * (VisinaTaska + Razmak);
			labelBrojTaskova.Text = brojTaskova.ToString();
			labelBrojProcesora.Text = brojProcesora.ToString();
			labelVrijemeZavrsetka.Text = VrijemeZavrsetka.ToString();
			// For example, jobs totalling 30 time units on 2 processors that finish at 20 give 100
			// * 30 / 40 = 75.00 %.
			labelIskoristenjeProcesora.Text = 
				(100.0 * ukupnoTrajanje / (brojProcesora * VrijemeZavrsetka)).ToString("F2") + " %";
			// Applies the initial unit width of 10 set in InitializeComponent, which gives every
			// job its X position and width.
			SirinaTaskaUpDown_ValueChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Metoda za oslobadjanje resursa koje forma koristi
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Funkcija pri koju se inicijaliziraju elementi forme
		/// </summary>
		private void InitializeComponent()
		{
			this.panelGlavni = new System.Windows.Forms.Panel();
			this.panelTaskovi = new System.Windows.Forms.Panel();
			this.panelProcesori = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelBrojTaskova = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.labelBrojProcesora = new System.Windows.Forms.Label();
			this.labelIskoristenjeProcesora = new System.Windows.Forms.Label();
			this.labelVrijemeZavrsetka = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.labelJedinicnaSirina = new System.Windows.Forms.Label();
			this.SirinaTaskaUpDown = new System.Windows.Forms.NumericUpDown();
			this.checkBoxIndeksiTaskova = new System.Windows.Forms.CheckBox();
			this.panelGlavni.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SirinaTaskaUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// panelGlavni
			// 
			this.panelGlavni.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelGlavni.AutoScroll = true;
			this.panelGlavni.BackColor = System.Drawing.Color.Gray;
			this.panelGlavni.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelGlavni.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.panelTaskovi,
																					  this.panelProcesori});
			this.panelGlavni.Location = new System.Drawing.Point(8, 88);
			this.panelGlavni.Name = "panelGlavni";
			this.panelGlavni.Size = new System.Drawing.Size(616, 344);
			this.panelGlavni.TabIndex = 0;
			// 
			// panelTaskovi
			// 
			this.panelTaskovi.BackColor = System.Drawing.Color.DarkGray;
			this.panelTaskovi.Location = new System.Drawing.Point(32, 0);
			this.panelTaskovi.Name = "panelTaskovi";
			this.panelTaskovi.Size = new System.Drawing.Size(376, 112);
			this.panelTaskovi.TabIndex = 1;
			// 
			// panelProcesori
			// 
			this.panelProcesori.BackColor = System.Drawing.Color.DimGray;
			this.panelProcesori.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelProcesori.Name = "panelProcesori";
			this.panelProcesori.Size = new System.Drawing.Size(32, 340);
			this.panelProcesori.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.labelBrojTaskova,
																					this.label1,
																					this.label2,
																					this.label3,
																					this.label4,
																					this.labelBrojProcesora,
																					this.labelIskoristenjeProcesora,
																					this.labelVrijemeZavrsetka});
			this.groupBox1.Location = new System.Drawing.Point(16, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(456, 72);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Podaci";
			// 
			// labelBrojTaskova
			// 
			this.labelBrojTaskova.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelBrojTaskova.Location = new System.Drawing.Point(112, 24);
			this.labelBrojTaskova.Name = "labelBrojTaskova";
			this.labelBrojTaskova.Size = new System.Drawing.Size(80, 16);
			this.labelBrojTaskova.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Broj poslova:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Broj procesora:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(216, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "Završno vrijeme:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(216, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 16);
			this.label4.TabIndex = 0;
			this.label4.Text = "Iskorištenje procesora:";
			// 
			// labelBrojProcesora
			// 
			this.labelBrojProcesora.Location = new System.Drawing.Point(112, 48);
			this.labelBrojProcesora.Name = "labelBrojProcesora";
			this.labelBrojProcesora.Size = new System.Drawing.Size(80, 16);
			this.labelBrojProcesora.TabIndex = 1;
			// 
			// labelIskoristenjeProcesora
			// 
			this.labelIskoristenjeProcesora.Location = new System.Drawing.Point(344, 48);
			this.labelIskoristenjeProcesora.Name = "labelIskoristenjeProcesora";
			this.labelIskoristenjeProcesora.Size = new System.Drawing.Size(80, 16);
			this.labelIskoristenjeProcesora.TabIndex = 1;
			// 
			// labelVrijemeZavrsetka
			// 
			this.labelVrijemeZavrsetka.Location = new System.Drawing.Point(344, 24);
			this.labelVrijemeZavrsetka.Name = "labelVrijemeZavrsetka";
			this.labelVrijemeZavrsetka.Size = new System.Drawing.Size(80, 16);
			this.labelVrijemeZavrsetka.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(480, 40);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 16);
			this.label5.TabIndex = 0;
			this.label5.Text = "Jedinična širina:";
			// 
			// labelJedinicnaSirina
			// 
			this.labelJedinicnaSirina.BackColor = System.Drawing.SystemColors.Desktop;
			this.labelJedinicnaSirina.Location = new System.Drawing.Point(528, 56);
			this.labelJedinicnaSirina.Name = "labelJedinicnaSirina";
			this.labelJedinicnaSirina.Size = new System.Drawing.Size(16, 24);
			this.labelJedinicnaSirina.TabIndex = 2;
			// 
			// SirinaTaskaUpDown
			// 
			this.SirinaTaskaUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SirinaTaskaUpDown.DecimalPlaces = 1;
			this.SirinaTaskaUpDown.Increment = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				65536});
			this.SirinaTaskaUpDown.Location = new System.Drawing.Point(480, 56);
			this.SirinaTaskaUpDown.Maximum = new System.Decimal(new int[] {
																			  50,
																			  0,
																			  0,
																			  0});
			this.SirinaTaskaUpDown.Minimum = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  65536});
			this.SirinaTaskaUpDown.Name = "SirinaTaskaUpDown";
			this.SirinaTaskaUpDown.Size = new System.Drawing.Size(40, 20);
			this.SirinaTaskaUpDown.TabIndex = 3;
			this.SirinaTaskaUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.SirinaTaskaUpDown.Value = new System.Decimal(new int[] {
																			10,
																			0,
																			0,
																			0});
			this.SirinaTaskaUpDown.ValueChanged += new System.EventHandler(this.SirinaTaskaUpDown_ValueChanged);
			// 
			// checkBoxIndeksiTaskova
			// 
			this.checkBoxIndeksiTaskova.Checked = true;
			this.checkBoxIndeksiTaskova.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxIndeksiTaskova.Location = new System.Drawing.Point(480, 16);
			this.checkBoxIndeksiTaskova.Name = "checkBoxIndeksiTaskova";
			this.checkBoxIndeksiTaskova.Size = new System.Drawing.Size(104, 16);
			this.checkBoxIndeksiTaskova.TabIndex = 4;
			this.checkBoxIndeksiTaskova.Text = "indeksi poslova";
			this.checkBoxIndeksiTaskova.CheckedChanged += new System.EventHandler(this.checkBoxIndeksiTaskova_CheckedChanged);
			// 
			// Forma
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 442);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.checkBoxIndeksiTaskova,
																		  this.SirinaTaskaUpDown,
																		  this.labelJedinicnaSirina,
																		  this.groupBox1,
																		  this.panelGlavni,
																		  this.label5});
			this.Name = "Forma";
			this.Text = "Grafički prikaz rasporeda";
			this.panelGlavni.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SirinaTaskaUpDown)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Glavna metoda
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Exactly one argument, the input file path, is accepted.
			if (args.Length != 1)
			{
				Console.WriteLine("Greska: ulazna datoteka nije zadana!");
				Console.WriteLine("Primjer koristenja: prikaz ulazna.txt");
				return;
			}
			else ImeUlazneDatoteke = args[0];
			if (!File.Exists(ImeUlazneDatoteke))
			{
				Console.WriteLine("Greska: datoteka " + 
					ImeUlazneDatoteke + " ne postoji!");
				return;
			}
			Application.Run(new Forma());
		}

		/// <summary>
		/// Metoda koja se poziva kada se promijeni vrijednost jedinicne sirine
		/// </summary>
		private void SirinaTaskaUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			// SirinaTaska is pixels per time unit, from 0.1 to 50 in steps of 0.1.
			SirinaTaska = SirinaTaskaUpDown.Value;
			panelTaskovi.SuspendLayout();
			labelJedinicnaSirina.Size = new 
				Size((int)Math.Ceiling(SirinaTaska), VisinaTaska);
			for (int i = 0; i < panelTaskovi.Controls.Count; i++)
			{
				// Only job labels are VisinaTaska tall. Separators are Razmak tall, so this test
				// holds only while the two differ.
				if (panelTaskovi.Controls[i].Size.Height == VisinaTaska)
				{
					int indeksTaska = int.Parse(panelTaskovi.Controls[i].Text) - 1;
					// With a unit width of 1.5, a job starting at 3 with duration 5 gets x =
					// ceil(4.5) = 5 and width ceil(7.5) = 8.
					int start = (int)Math.Ceiling( SirinaTaska * (int)PocetakTaskova[indeksTaska] );
					int sirina = (int)Math.Ceiling( SirinaTaska * (int)TrajanjaTaskova[indeksTaska] );
					panelTaskovi.Controls[i].Location = new Point(start, 
						panelTaskovi.Controls[i].Location.Y);	
					panelTaskovi.Controls[i].Size = new Size(sirina, 
						panelTaskovi.Controls[i].Size.Height);
				}
				else
				{
					// Separators span the whole schedule. Their width is truncated, so an end time
					// of 20 at width 1.55 gives 31.
					panelTaskovi.Controls[i].Size = new Size((int)(VrijemeZavrsetka*SirinaTaska), 
						panelTaskovi.Controls[i].Size.Height);
				}
			}
			// The outer panel scrolls automatically, so a schedule wider than the window can still
			// be viewed.
			panelTaskovi.Size = new Size((int)(VrijemeZavrsetka*SirinaTaska), 
				panelTaskovi.Size.Height );
			panelTaskovi.ResumeLayout();
		}

		/// <summary>
		/// Metoda koja se poziva kada se promijeni indikator da li se ispisuju indeksi taskova
		/// </summary>
		private void checkBoxIndeksiTaskova_CheckedChanged(object sender, System.EventArgs e)
		{
			panelTaskovi.SuspendLayout();
			for (int i = 0; i < panelTaskovi.Controls.Count; i++)
				if (panelTaskovi.Controls[i].Size.Height == VisinaTaska)
					if(checkBoxIndeksiTaskova.Checked)
						panelTaskovi.Controls[i].ForeColor = Color.White;
					else
						panelTaskovi.Controls[i].ForeColor = 
							panelTaskovi.Controls[i].BackColor;
			panelTaskovi.ResumeLayout();
		}
	}
}
