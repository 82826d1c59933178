/*
 * Drives frmTest through its named controls under xUnit. Each test gets a freshly shown form and a
 * temporary file whose path is already in txtXML, and both are disposed afterwards. Tests set
 * radio buttons, check boxes, combo boxes and text boxes. They then either read the envelope JSON
 * from the form's private GetMessage through reflection, or click a button and read txtRetorno and
 * lblRetorno. The send tests start ServiceBus.Servidor on a free loopback port; it answers with
 * the endpoint, header, Tipo and decoded Documento it received, so the reply shows what actually
 * arrived.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Selmetra.iContDFe.ServiceBus.Teste.Tests
{
    public class frmTestTests : IDisposable
    {
        /// <summary>
        /// Document text for the hash theory, which pairs it with the key "Jefe"; the expected hex
        /// strings there are HMAC digests of these bytes.
        /// </summary>
        const string Texto = "what do ya want for nothing?";
        readonly frmTest form = new frmTest();
        /// <summary>
        /// GetTempFileName creates the empty file at once; Dispose deletes it.
        /// </summary>
        readonly string arquivo = Path.GetTempFileName();

        public frmTestTests()
        {
            // The default document holds a non-ASCII ç to check UTF-8 round trips and an Id
            // attribute that the JSON test reads back.
            File.WriteAllText(arquivo, "<NFe><infNFe Id=\"NFe1\">ç</infNFe></NFe>");
            // Showing the form places it in Application.OpenForms, which
            // SemArquivo_PedeParaSelecionar uses to tell the message box apart, and lets the
            // buttons be clicked.
            form.Show();
            Controle<TextBox>("txtXML").Text = arquivo;
        }

        public void Dispose()
        {
            form.Dispose();
            File.Delete(arquivo);
        }

        T Controle<T>(string nome) where T : Control
        {
            // The search reaches controls nested in containers; a missing name throws
            // IndexOutOfRangeException, and a control of another type throws InvalidCastException.
            return (T)form.Controls.Find(nome, true)[0];
        }

        void Clicar(string botao)
        {
            // Button.PerformClick raises Click only when the button can be selected, so it relies
            // on the form being shown and the button being enabled.
            Controle<Button>(botao).PerformClick();
        }

        string GetMessage()
        {
            try
            {
                return (string)typeof(frmTest).GetMethod("GetMessage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            }
            catch (TargetInvocationException erro)
            {
                // Reflection wraps whatever the form throws; rethrowing the inner exception lets a
                // test see the form's own exception type.
                throw erro.InnerException;
            }
        }

        /// <summary>
        /// Builds the message without sending it, so format tests need no server.
        /// </summary>
        JObject Envelope(string formato, bool zip = false)
        {
            Controle<RadioButton>(formato).Checked = true;
            Controle<CheckBox>("chkZip").Checked = zip;
            return JObject.Parse(GetMessage());
        }

        [Fact]
        public void VerMensagem_MostraEnvelopeFormatadoEComprimento()
        {
            // A quote and a comma in the document check that they survive JSON escaping.
            File.WriteAllText(arquivo, "<xProd>TV 32\", 110V</xProd>");
            Controle<RadioButton>("radPuro").Checked = true;
            var mensagem = GetMessage();
            Clicar("btnViewMessagem");
            var retorno = Controle<TextBox>("txtRetorno").Text;
            // The box must hold the formatted form of the same message, while the label counts the
            // characters of the compact string; a longer formatted text would not change the
            // count.
            Assert.Equal(frmTest.FormatJson(mensagem), retorno);
            // With no algorithm chosen the envelope carries a null Hash.
            Assert.Contains("\"Hash\" : null", retorno);
            Assert.Equal(File.ReadAllText(arquivo), (string)JObject.Parse(retorno)["Documento"]);
            Assert.Equal("Retorno: " + mensagem.Length, Controle<Label>("lblRetorno").Text);
        }

        [Fact]
        public void X_LimpaRetornoERotulo()
        {
            Clicar("btnViewMessagem");
            Clicar("btnClearTxt");
            Assert.Equal("", Controle<TextBox>("txtRetorno").Text);
            Assert.Equal("Retorno:", Controle<Label>("lblRetorno").Text);
        }

        [Theory]
        [InlineData("radPuro", false, "xml")]
        [InlineData("radPuro", true, "xml")]
        [InlineData("radByte", false, "byte+xml")]
        [InlineData("radByte", true, "zip+xml")]
        [InlineData("radBase64", false, "base64+byte+xml")]
        [InlineData("radBase64", true, "base64+zip+xml")]
        public void FormatoDoEnvio_DaTipoEDocumentoQueVoltaAoArquivo(string formato, bool zip, string tipo)
        {
            // The rows show that zip is ignored for radPuro (Tipo stays "xml"). They also show
            // that radByte sends a JSON number array, that zip switches "byte" to "zip", and that
            // radBase64 adds the "base64+" prefix over either form.
            var envelope = Envelope(formato, zip);
            var documento = envelope["Documento"];
            Assert.Equal(tipo, (string)envelope["Tipo"]);
            if (formato == "radPuro")
            {
                Assert.Equal(File.ReadAllText(arquivo), (string)documento);
                return;
            }
            // Reverses the encoding step by step: base64 text or number array to bytes, then
            // gunzip when zipped, then UTF-8 back to the file text.
            var bytes = formato == "radBase64" ? Convert.FromBase64String((string)documento) : documento.ToObject<byte[]>();
            if (zip)
                using (var gzip = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
                using (var descompactado = new MemoryStream())
                {
                    gzip.CopyTo(descompactado);
                    bytes = descompactado.ToArray();
                }
            Assert.Equal(File.ReadAllText(arquivo), Encoding.UTF8.GetString(bytes));
        }

        [Fact]
        public void FormatoJson_TransformaOXmlEmJson()
        {
            Controle<RadioButton>("radJson").Checked = true;
            var envelope = Envelope("radPuro");
            Assert.Equal("json", (string)envelope["Tipo"]);
            // The XML converted to JSON is expected to keep attributes under an "@" prefix, so Id
            // is read as "@Id".
            Assert.Equal("NFe1", (string)JObject.Parse((string)envelope["Documento"])["NFe"]["infNFe"]["@Id"]);
        }

        [Theory]
        [InlineData("MD5", "radPuro", "750c783e6ab0b503eaa86e310a5db738")]
        [InlineData("SHA1", "radByte", "effcdf6ae5eb2fa2d27416d5f184df9c259a7c79")]
        [InlineData("SHA256", "radPuro", "5bdcc146bf60754e6a042426089575c75a003f089d2739839dec58b964ec3843")]
        [InlineData("SHA384", "radByte", "af45d2e376484031617f78d2b58a6b1b9c7ef464f5a01b47e42ec3736322445e8e2240ca5e69e2c78b3239ecfab21649")]
        [InlineData("SHA512", "radPuro", "164b7a7bfcf819e2e395fbe73b56e0a387bd64222e831fd610270cd7ea2505549758bf75c05a994a6d034f65f8f0e6fdcaeab1a34d4a6b4b636e070a38bce737")]
        [InlineData("", "radPuro", null)]
        public void AlgoritmoCriptografico_DaHashPosicaoMaisHmac(string algoritmo, string formato, string hmac)
        {
            File.WriteAllText(arquivo, Texto);
            Controle<RadioButton>("radTxt").Checked = true;
            Controle<TextBox>("txtChavePrivada").Text = "Jefe";
            Controle<TextBox>("txtPosicaoChavePrivada").Text = "7";
            Controle<ComboBox>("cboAlgoritmoCriptografico").SelectedValue = algoritmo;
            // Hash is expected as the key position from txtPosicaoChavePrivada, "+", then the
            // lowercase hex HMAC, for example "7+750c…". The same digest for radPuro and radByte
            // shows it is taken over the document text, not the encoded form. An empty algorithm
            // gives a null Hash.
            Assert.Equal(hmac == null ? null : "7+" + hmac, (string)Envelope(formato)["Hash"]);
        }

        [Theory]
        [InlineData("radPuro")]
        [InlineData("radByte")]
        public void AlgoritmoCriptografico_UsaUtf8NoDocumentoENaChave(string formato)
        {
            // The key and the document both contain ç, so a digest only matches if both are turned
            // into UTF-8 bytes. The position box is left as the form starts, and the expected
            // prefix is "1+".
            Controle<TextBox>("txtChavePrivada").Text = "chave-ç";
            Controle<ComboBox>("cboAlgoritmoCriptografico").SelectedValue = "SHA256";
            var hmac = new HMACSHA256(Encoding.UTF8.GetBytes("chave-ç")).ComputeHash(Encoding.UTF8.GetBytes(File.ReadAllText(arquivo)));
            Assert.Equal("1+" + string.Concat(hmac.Select(b => b.ToString("x2"))), (string)Envelope(formato)["Hash"]);
        }

        [Theory]
        [InlineData("btnViewMessagem")]
        [InlineData("btnSendXML")]
        public void SemArquivo_PedeParaSelecionar(string botao)
        {
            Controle<TextBox>("txtXML").Text = "";
            string aviso = null;
            // The click blocks in the message box's modal loop. This WinForms timer ticks on the
            // UI thread inside that loop, finds the first open form other than the test form and
            // reads its private msgbox_text field. It stops itself before closing the box so it
            // cannot fire again. If no box appears, aviso stays null and the assertion fails.
            using (var relogio = new Timer { Interval = 100 })
            {
                relogio.Tick += (s, e) =>
                {
                    var caixa = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                    if (caixa == null) return;
                    relogio.Stop();
                    aviso = (string)caixa.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(caixa);
                    caixa.Close();
                };
                relogio.Start();
                Clicar(botao);
            }
            Assert.Equal("Selecione um arquivo!", aviso);
        }

        JObject EnviarAoServiceBus(string botao)
        {
            // Binding to port 0 lets the OS choose a free port; the listener is stopped at once so
            // HttpListener can take the same port.
            var porta = new TcpListener(IPAddress.Loopback, 0);
            porta.Start();
            var prefixo = string.Format("http://localhost:{0}/ServiceBus/", ((IPEndPoint)porta.LocalEndpoint).Port);
            porta.Stop();
            using (var servidor = new global::ServiceBus.Servidor(prefixo))
            {
                servidor.Iniciar();
                // The slash is trimmed; the server only answers paths equal to
                // /ServiceBus/api/dfe/ plus an endpoint name, and gives 404 otherwise.
                Controle<TextBox>("txtURL").Text = prefixo.TrimEnd('/');
                Controle<TextBox>("txtIdKeyEmpresa").Text = "EMPRESA1";
                // The click happens inside the using block so the server is still listening;
                // disposing it closes the listener, which ends its accept loop.
                Clicar(botao);
            }
            var resposta = JObject.Parse(Controle<TextBox>("txtRetorno").Text);
            // The server echoes the IdKeyEmpresa header; without it the reply is a 401 body with
            // only Mensagem, and this assertion fails.
            Assert.Equal("EMPRESA1", (string)resposta["IdKeyEmpresa"]);
            return resposta;
        }

        [Theory]
        [InlineData("radAutorizacao", "Enviar")]
        [InlineData("radEvento", "Evento")]
        [InlineData("radInutilizacao", "Inutilizacao")]
        public void EnviarParaOBus_MostraRespostaDoEndPointEscolhido(string tipoMensagem, string endPoint)
        {
            Controle<RadioButton>(tipoMensagem).Checked = true;
            Controle<CheckBox>("chkZip").Checked = true;
            var resposta = EnviarAoServiceBus("btnSendXML");
            Assert.Equal(endPoint, (string)resposta["EndPoint"]);
            // The test sets no format radio, yet with zip on Tipo is expected as "zip+xml"; the
            // server gunzips the bytes, so Documento must equal the file text.
            Assert.Equal("zip+xml", (string)resposta["Tipo"]);
            Assert.Equal(File.ReadAllText(arquivo), (string)resposta["Documento"]);
        }

        [Fact]
        public void PostarConteudoDaCaixa_EnviaOTextoComoEsta()
        {
            Controle<RadioButton>("radPuro").Checked = true;
            Clicar("btnViewMessagem");
            var retorno = Controle<TextBox>("txtRetorno");
            // The Id is edited in the displayed envelope; getting "NFe2" back shows btnPostTextBox
            // posts the box's text unchanged instead of rebuilding the message from the file.
            retorno.Text = retorno.Text.Replace("NFe1", "NFe2");
            Assert.Equal("<NFe><infNFe Id=\"NFe2\">ç</infNFe></NFe>", (string)EnviarAoServiceBus("btnPostTextBox")["Documento"]);
        }
    }
}
