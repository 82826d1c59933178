/*
 * A test window that builds a JSON request body around a chosen document file, can sign it with an
 * HMAC, posts it to a service-bus endpoint and shows the pretty-printed reply. GetMessage reads
 * the file named in txtXML and converts it according to the data-format and send-format radio
 * groups. It fills a DFeEnvio, adds an optional hash built from the private key and serializes the
 * object to JSON. EnviarMensagem joins GetUrl and GetEndPoint into the target URI and posts either
 * that message or the raw contents of the reply box. FormatJson indents whatever ends up in the
 * reply box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Selmetra.iContDFe.ServiceBus.Teste
{
    /// <summary>
    /// Description of frmTest.
    /// </summary>
    public class frmTest : Form
    {
        /// <summary>
        /// InitializeComponent must run first, because the combo box filled below is only created
        /// there.
        /// </summary>
        public frmTest()
        {
            // The InitializeComponent() call is required for Windows Forms designer support.
            InitializeComponent();

            // The entry with an empty key maps to the default case in GetMessage, so choosing it
            // sends no Hash at all.
            var Itens = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("", "Sem Nada"),
                new KeyValuePair<string, string>("MD5", "MD5"),
                new KeyValuePair<string, string>("SHA1", "SHA1"),
                new KeyValuePair<string, string>("SHA256", "SHA256"),
                new KeyValuePair<string, string>("SHA384", "SHA384"),
                new KeyValuePair<string, string>("SHA512", "SHA512"),

            };
            // With ValueMember set to "Key", SelectedValue yields the algorithm name string that
            // the switch in GetMessage matches on.
            cboAlgoritmoCriptografico.DataSource = Itens;
            cboAlgoritmoCriptografico.ValueMember = "Key";
            cboAlgoritmoCriptografico.DisplayMember = "Value";
        }

        /// <summary>
        /// The radio checks run in a fixed order: the data format sets Tipo and the text, then the
        /// send format prefixes Tipo and sets Documento. After that the hash is computed over
        /// Documento, and the whole DFeEnvio is returned as a UTF-8 JSON string.
        /// </summary>
        private string GetMessage()
        {
            // An ApplicationException is shown by the callers as an informational message rather
            // than an error, so this is the expected path when no file was chosen.
            if (string.IsNullOrWhiteSpace(txtXML.Text))
                throw new ApplicationException("Selecione um arquivo!");
            // This records whether Documento ends up as a byte array, which decides which HMAC
            // overload is used below.
            var isByte = false;
            var envio = new DFeEnvio { Sincrono = true };
            var conteudo = "";
            if (radXml.Checked)
            {
                envio.Tipo = "xml";
                conteudo = System.IO.File.ReadAllText(txtXML.Text);
            }

            if (radJson.Checked)
            {
                envio.Tipo = "json";
                // In Json mode the file must be well-formed XML; LoadXml throws otherwise, and the
                // callers report that as an error.
                var doc = new System.Xml.XmlDocument();
                // With no resolver, external references in the file are not fetched while it is
                // parsed.
                doc.XmlResolver = null;
                doc.LoadXml(System.IO.File.ReadAllText(txtXML.Text));
                // Converts the whole XML tree, root element included, into a JSON string that
                // becomes the content.
                conteudo = Newtonsoft.Json.JsonConvert.SerializeXmlNode(doc);
            }

            if (radTxt.Checked)
            {
                envio.Tipo = "txt";
                conteudo = System.IO.File.ReadAllText(txtXML.Text);
            }

            // Puro sends the text unchanged, so Documento stays a string.
            if (radPuro.Checked)
                envio.Documento = conteudo;

            if (radBase64.Checked)
            {
                // Example: Base64 with Zip checked on an xml file gives Tipo "base64+zip+xml" and
                // Documento the Base64 text of the gzip bytes. Without Zip it gives
                // "base64+byte+xml" over the plain UTF-8 bytes.
                envio.Tipo = "base64+" + (chkZip.Checked ? "zip+": "byte+") + envio.Tipo;
                envio.Documento = Convert.ToBase64String(
                    chkZip.Checked ? 
                        ToZip(Encoding.UTF8.GetBytes(conteudo)) :
                        Encoding.UTF8.GetBytes(conteudo)
                    );
            }

            if (radByte.Checked)
            {
                isByte = true;
                // Example: a json file with Zip unchecked gives Tipo "byte+json". With Zip checked
                // it gives "zip+json", and Documento holds the gzip bytes themselves.
                envio.Tipo = (chkZip.Checked ? "zip+" : "byte+") + envio.Tipo;
                envio.Documento = chkZip.Checked ?
                    ToZip(Encoding.UTF8.GetBytes(conteudo)) :
                    Encoding.UTF8.GetBytes(conteudo);
            }

            var resultadoHash = "";
            
            // For Puro and Base64 the HMAC covers the string Documento, which is the Base64 text
            // in the Base64 case. For byte[] it covers the bytes actually sent.
            switch (cboAlgoritmoCriptografico.SelectedValue as string)
            {
                case "MD5":
                    resultadoHash = isByte ? GetHmacMD5(envio.Documento as byte[], txtChavePrivada.Text) : GetHmacMD5(envio.Documento as string, txtChavePrivada.Text);
                    break;
                case "SHA1":
                    resultadoHash = isByte ? GetHmacSHA1(envio.Documento as byte[], txtChavePrivada.Text) : GetHmacSHA1(envio.Documento as string, txtChavePrivada.Text);
                    break;
                case "SHA256":
                    resultadoHash = isByte ? GetHmacSHA256(envio.Documento as byte[], txtChavePrivada.Text) : GetHmacSHA256(envio.Documento as string, txtChavePrivada.Text);
                    break;
                case "SHA384":
                    resultadoHash = isByte ? GetHmacSHA384(envio.Documento as byte[], txtChavePrivada.Text) : GetHmacSHA384(envio.Documento as string, txtChavePrivada.Text);
                    break;
                case "SHA512":
                    resultadoHash = isByte ? GetHmacSHA512(envio.Documento as byte[], txtChavePrivada.Text) : GetHmacSHA512(envio.Documento as string, txtChavePrivada.Text);
                    break;
                default:
                    resultadoHash = "";
                    break;
            }

            // Example: position "1" with a SHA256 result gives Hash "1+" followed by 64 hex
            // characters. When the empty entry is chosen, Hash is left null.
            if (!string.IsNullOrWhiteSpace(resultadoHash))
                envio.Hash = string.Format("{0}+{1}", txtPosicaoChavePrivada.Text, resultadoHash);

                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    // The serializer writes DFeEnvio's public properties, so Transform, which is
                    // never set here, is emitted as null.
                    var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(DFeEnvio));
                    serializer.WriteObject(stream, envio);

                    if (stream.CanSeek)
                        stream.Seek(0, System.IO.SeekOrigin.Begin);

                    return Encoding.UTF8.GetString(stream.ToArray());
                }
        }

        /// <summary>
        /// Production and homologation use the radio button's own caption as the base URL.
        /// Development takes whatever is typed in txtURL.
        /// </summary>
        private string GetUrl()
        {
            if (radProducao.Checked)
                return radProducao.Text;
            else if (radHomologacao.Checked)
                return radHomologacao.Text;
            else if (radDesenvolvimento.Checked)
                return txtURL.Text;
            else
                return "";
        }

        /// <summary>
        /// The returned name becomes the last path segment of the request URI built in
        /// EnviarMensagem.
        /// </summary>
        private string GetEndPoint()
        {
            if (radAutorizacao.Checked)
                return "Enviar";
            else if (radEvento.Checked)
                return "Evento";
            else if (radInutilizacao.Checked)
                return "Inutilizacao";
            else
                return "";
        }

        void BtnArquivoClick(object sender, EventArgs e)
        {
            var openFileDialog1 = new OpenFileDialog
            {
                Filter = "Arquivos XML (*.xml)|*.xml|Arquivos Texto (*.txt)|*.txt|Arquivos JSON (*.json)|*.json"
            };

            // Cancelling the dialog clears the path, so the next GetMessage call fails its file
            // check. The previous reply is cleared in both cases.
            txtXML.Text = openFileDialog1.ShowDialog() != DialogResult.OK ? "" : openFileDialog1.FileName;
            txtRetorno.Text = "";
        }

        void BtnSendXMLClick(object sender, EventArgs e)
        {
            // The method group is passed rather than called, so any exception from building the
            // message is raised inside EnviarMensagem's try and shown to the user.
            this.EnviarMensagem(this.GetMessage);
        }

        void BtnPostTextBoxClick(object sender, EventArgs e)
        {
            // Posts the reply box's current text as-is; on success the box is then overwritten
            // with the server's reply.
            this.EnviarMensagem(() => txtRetorno.Text);
        }

        /// <summary>
        /// The message delegate is only invoked as the UploadString argument, after the URI and
        /// headers are set up. Every failure during building or posting ends in a message box, and
        /// the form stays open.
        /// </summary>
        void EnviarMensagem(Func<string> mensagem)
        {
            try
            {
                using (var post = new System.Net.WebClient())
                {
                    // Example: development with txtURL set to a base address and Evento selected
                    // gives that address followed by "/api/dfe/Evento".
                    var uri = string.Format("{0}/api/dfe/{1}", GetUrl(), GetEndPoint());
                    post.Encoding = Encoding.UTF8;
                    post.Headers.Add("Content-Type", "application/json");
                    // The company key travels as a custom header, not inside the JSON body.
                    post.Headers.Add("IdKeyEmpresa", txtIdKeyEmpresa.Text);
                    // UploadString sends a POST by default and returns the response body, which is
                    // reformatted before display.
                    txtRetorno.Text = FormatJson(post.UploadString(uri, mensagem()));
                }
            }
            catch (ApplicationException erro)
            {
                MessageBox.Show(erro.Message, Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception erro)
            {
                // Unexpected failures show the full exception text, including the stack trace, as
                // an error.
                MessageBox.Show(string.Format("{0}", erro), Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void BtnViewMessagemClick(object sender, EventArgs e)
        {
            try
            {
                // This builds the same message that "Enviar para o Bus" would send, but only
                // displays it.
                var result = GetMessage();
                txtRetorno.Text = FormatJson(result);
                // The length shown is that of the compact JSON, before FormatJson adds line breaks
                // and spaces.
                lblRetorno.Text = string.Format("Retorno: {0}", result.Length);
            }
            catch (ApplicationException erro)
            {
                MessageBox.Show(erro.Message, Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception erro)
            {
                MessageBox.Show(string.Format("{0}", erro), Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void BtnClearTxtClick(object sender, EventArgs e)
        {
            txtRetorno.Text = "";
            lblRetorno.Text = "Retorno:";
        }

        /// <summary>
        /// Produces gzip-format data, despite the method name.
        /// </summary>
        static byte[] ToZip(byte[] bin)
        {
            using (var stream = new System.IO.MemoryStream())
            {
                using (var compress = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionLevel.Optimal))
                {
                    // The inner using has to close the GZipStream before ToArray; closing flushes
                    // the last compressed block and the gzip footer, and the bytes would be
                    // incomplete otherwise.
                    compress.Write(bin, 0, bin.Length);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Spaces added per nesting level by FormatJson.
        /// </summary>
        const int IndentSize = 4;

        /// <summary>
        /// Returns the input string with tab stops "inserted" where needed for a pretty print.
        /// </summary>
        public static string FormatJson(string str)
        {
            // visibilize empty {} or []
            str = (str ?? "").Replace("{}", "\\{\\}").Replace("[]", "\\[\\]");
            // Each entry is {position, break flag, spaces before, spaces after}. The break flag is
            // 1 for a newline after the character, -1 for a newline before it and 0 for none.
            var indices = new List<int[]>();
            bool inQuotes = false;
            bool escaped = false;
            int sum = 0;

            int i = 0;
            int n = str.Length;
            for (; i < n; i++)
            {
                char c = str[i];
                if (!escaped && !inQuotes)
                    switch (c)
                    {
                        case '{': case '[':
                            // Opening brackets and commas only get line breaks at the first two
                            // nesting levels; deeper content stays on one line.
                            if (sum > 1) break;
                            indices.Add(new int[] { i, 1, 0, IndentSize * (sum = sum + 1) });
                            break;
                        case '}': case ']':
                            // Closing brackets are recorded at every depth and are placed on a new
                            // line indented to the level they return to.
                            indices.Add(new int[] { i, -1, IndentSize * (sum = sum - 1), 0 });
                            break;
                        case ',':
                            if (sum > 1) break;
                            indices.Add(new int[] { i, 1, 0, IndentSize * (sum) });
                            break;
                        case ':':
                            // A colon gets one space on each side, at any depth.
                            indices.Add(new int[] { i, 0, 1, 1 });
                            break;
                    }
                // A quote toggles string mode only if it is not escaped, so brackets and commas
                // inside strings are never marked.
                inQuotes = (c == '\"' && !escaped) ? !inQuotes : inQuotes;
                // A backslash flips the escape flag, so "\\\\" leaves the next character
                // unescaped. This is also what makes the masked "\\{\\}" and "\\[\\]" pairs from
                // the first step invisible to the scan.
                escaped = (c == '\\') ? !escaped : false;
            }

            // Example: {"a":1,"b":2} is rebuilt as "{", then a newline, then "    \"a\" : 1," and
            // another newline. Next comes "    \"b\" : 2", then a newline and "}".
            if (indices.Count > 0)
            {
                var sb = new StringBuilder(str.Length * 2);
                int start = 0;
                foreach (int[] ind in indices)
                {
                    int j = ind[0];
                    int dentBefore = ind[2];
                    int dentAfter = ind[3];
                    bool lineBreakBefore = ind[1] == -1;
                    bool lineBreakAfter = ind[1] == 1;

                    // Copies the untouched text between the previous marked character and this one
                    // before adding breaks and spaces around it.
                    sb.Append(str.Substring(start, j - start));
                    if (lineBreakBefore) sb.AppendLine();
                    if (dentBefore > 0) sb.Append(new string(' ', dentBefore));
                    sb.Append(str[j]);
                    if (lineBreakAfter) sb.AppendLine();
                    if (dentAfter > 0) sb.Append(new string(' ', dentAfter));
                    start = j + 1;
                }
                str = sb.ToString();
            }

            // Restores the empty braces and brackets that were masked at the start so they would
            // not be split across lines.
            return str.Replace("\\{\\}", "{}").Replace("\\[\\]", "[]");
        }
        /// <summary>
        /// Text input is hashed as its UTF-8 bytes through the byte overload, so both overloads
        /// agree for the same content.
        /// </summary>
        private static string GetHmacMD5(string valor, string chave)
        {
           
                return GetHmacMD5(Encoding.UTF8.GetBytes(valor), chave);

        }

        /// <summary>
        /// The key is the UTF-8 bytes of the typed private key. The result is lowercase hex with
        /// two characters per byte, 32 characters for MD5.
        /// </summary>
        private static string GetHmacMD5(byte[] valor, string chave)
        {
        
                System.Security.Cryptography.HMACMD5 myhmacMD5 = new System.Security.Cryptography.HMACMD5(Encoding.UTF8.GetBytes(chave));
                var hashValue = myhmacMD5.ComputeHash(valor);

                return hashValue.Aggregate("", (current, bit) => current + bit.ToString("x2"));
        
        }


        private static string GetHmacSHA1(string valor, string chave)
        {
        
                return GetHmacSHA1(Encoding.UTF8.GetBytes(valor), chave);
        }

        /// <summary>
        /// Same scheme as MD5, giving 40 hex characters. The second constructor argument selects
        /// the managed SHA-1 implementation.
        /// </summary>
        private static string GetHmacSHA1(byte[] valor, string chave)
        {
        
                System.Security.Cryptography.HMACSHA1 myhmacSHA1 = new System.Security.Cryptography.HMACSHA1(Encoding.UTF8.GetBytes(chave), true);
                var hashValue = myhmacSHA1.ComputeHash(valor);

                return hashValue.Aggregate("", (current, bit) => current + bit.ToString("x2"));
        
        }


        private static string GetHmacSHA256(string valor, string chave)
        {
   
                return GetHmacSHA256(Encoding.UTF8.GetBytes(valor), chave);
        
        }

        /// <summary>
        /// Same scheme, giving 64 hex characters.
        /// </summary>
        private static string GetHmacSHA256(byte[] valor, string chave)
        {
    
                System.Security.Cryptography.HMACSHA256 myhmacSHA256 = new System.Security.Cryptography.HMACSHA256(Encoding.UTF8.GetBytes(chave));
                var hashValue = myhmacSHA256.ComputeHash(valor);

                return hashValue.Aggregate("", (current, bit) => current + bit.ToString("x2"));

        }

        private static string GetHmacSHA384(string valor, string chave)
        {
        
                return GetHmacSHA384(Encoding.UTF8.GetBytes(valor), chave);

        }

        /// <summary>
        /// Same scheme, giving 96 hex characters.
        /// </summary>
        private static string GetHmacSHA384(byte[] valor, string chave)
        {
          
                System.Security.Cryptography.HMACSHA384 myhmacSHA384 = new System.Security.Cryptography.HMACSHA384(Encoding.UTF8.GetBytes(chave));
                var hashValue = myhmacSHA384.ComputeHash(valor);

                return hashValue.Aggregate("", (current, bit) => current + bit.ToString("x2"));
        
        }

        private static string GetHmacSHA512(string valor, string chave)
        {
   
                return GetHmacSHA512(Encoding.UTF8.GetBytes(valor), chave);

        }

        /// <summary>
        /// Same scheme, giving 128 hex characters.
        /// </summary>
        private static string GetHmacSHA512(byte[] valor, string chave)
        {

            System.Security.Cryptography.HMACSHA512 myhmacSHA512 = new System.Security.Cryptography.HMACSHA512(Encoding.UTF8.GetBytes(chave));
            var hashValue = myhmacSHA512.ComputeHash(valor);

            return hashValue.Aggregate("", (current, bit) => current + bit.ToString("x2"));

        }

        /// <summary>
        /// Overrides the original dispose method by cleaning up the components, if any exists.
        /// </summary>
        /// <param name="disposing"><c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are only released on an explicit Dispose call, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor.
        /// The Forms designer might not be able to load this method if it was changed manually.
        /// </summary>
        void InitializeComponent()
        {
            this.btnSendXML = new System.Windows.Forms.Button();
            this.txtIdKeyEmpresa = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtURL = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtXML = new System.Windows.Forms.TextBox();
            this.btnArquivo = new System.Windows.Forms.Button();
            this.lblRetorno = new System.Windows.Forms.Label();
            this.txtRetorno = new System.Windows.Forms.TextBox();
            this.btnViewMessagem = new System.Windows.Forms.Button();
            this.btnClearTxt = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkZip = new System.Windows.Forms.CheckBox();
            this.radPuro = new System.Windows.Forms.RadioButton();
            this.radBase64 = new System.Windows.Forms.RadioButton();
            this.radByte = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radTxt = new System.Windows.Forms.RadioButton();
            this.radJson = new System.Windows.Forms.RadioButton();
            this.radXml = new System.Windows.Forms.RadioButton();
            this.btnPostTextBox = new System.Windows.Forms.Button();
            this.txtPosicaoChavePrivada = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cboAlgoritmoCriptografico = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtChavePrivada = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radInutilizacao = new System.Windows.Forms.RadioButton();
            this.radEvento = new System.Windows.Forms.RadioButton();
            this.radAutorizacao = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.radProducao = new System.Windows.Forms.RadioButton();
            this.radDesenvolvimento = new System.Windows.Forms.RadioButton();
            this.radHomologacao = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSendXML
            // 
            this.btnSendXML.Location = new System.Drawing.Point(12, 320);
            this.btnSendXML.Name = "btnSendXML";
            this.btnSendXML.Size = new System.Drawing.Size(143, 23);
            this.btnSendXML.TabIndex = 0;
            this.btnSendXML.Text = "Enviar para o Bus";
            this.btnSendXML.UseVisualStyleBackColor = true;
            this.btnSendXML.Click += new System.EventHandler(this.BtnSendXMLClick);
            // 
            // txtIdKeyEmpresa
            // 
            this.txtIdKeyEmpresa.Location = new System.Drawing.Point(96, 12);
            this.txtIdKeyEmpresa.Name = "txtIdKeyEmpresa";
            this.txtIdKeyEmpresa.Size = new System.Drawing.Size(218, 20);
            this.txtIdKeyEmpresa.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "IdKeyEmpresa:";
            // 
            // txtURL
            // 
            this.txtURL.Location = new System.Drawing.Point(26, 39);
            this.txtURL.Name = "txtURL";
            this.txtURL.Size = new System.Drawing.Size(367, 20);
            this.txtURL.TabIndex = 3;
            this.txtURL.Text = "http://localhost/ServiceBus";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 165);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "NF-e:";
            // 
            // txtXML
            // 
            this.txtXML.BackColor = System.Drawing.SystemColors.Window;
            this.txtXML.Location = new System.Drawing.Point(51, 162);
            this.txtXML.Name = "txtXML";
            this.txtXML.ReadOnly = true;
            this.txtXML.Size = new System.Drawing.Size(323, 20);
            this.txtXML.TabIndex = 6;
            // 
            // btnArquivo
            // 
            this.btnArquivo.Location = new System.Drawing.Point(380, 160);
            this.btnArquivo.Name = "btnArquivo";
            this.btnArquivo.Size = new System.Drawing.Size(29, 23);
            this.btnArquivo.TabIndex = 7;
            this.btnArquivo.Text = "...";
            this.btnArquivo.UseVisualStyleBackColor = true;
            this.btnArquivo.Click += new System.EventHandler(this.BtnArquivoClick);
            // 
            // lblRetorno
            // 
            this.lblRetorno.AutoSize = true;
            this.lblRetorno.Location = new System.Drawing.Point(12, 346);
            this.lblRetorno.Name = "lblRetorno";
            this.lblRetorno.Size = new System.Drawing.Size(48, 13);
            this.lblRetorno.TabIndex = 8;
            this.lblRetorno.Text = "Retorno:";
            // 
            // txtRetorno
            // 
            this.txtRetorno.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRetorno.BackColor = System.Drawing.SystemColors.Window;
            this.txtRetorno.Location = new System.Drawing.Point(12, 362);
            this.txtRetorno.MaxLength = 0;
            this.txtRetorno.Multiline = true;
            this.txtRetorno.Name = "txtRetorno";
            this.txtRetorno.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtRetorno.Size = new System.Drawing.Size(397, 251);
            this.txtRetorno.TabIndex = 9;
            this.txtRetorno.WordWrap = false;
            // 
            // btnViewMessagem
            // 
            this.btnViewMessagem.Location = new System.Drawing.Point(161, 320);
            this.btnViewMessagem.Name = "btnViewMessagem";
            this.btnViewMessagem.Size = new System.Drawing.Size(164, 23);
            this.btnViewMessagem.TabIndex = 10;
            this.btnViewMessagem.Text = "Ver mensagem a ser enviada";
            this.btnViewMessagem.UseVisualStyleBackColor = true;
            this.btnViewMessagem.Click += new System.EventHandler(this.BtnViewMessagemClick);
            // 
            // btnClearTxt
            // 
            this.btnClearTxt.Location = new System.Drawing.Point(380, 320);
            this.btnClearTxt.Name = "btnClearTxt";
            this.btnClearTxt.Size = new System.Drawing.Size(29, 23);
            this.btnClearTxt.TabIndex = 11;
            this.btnClearTxt.Text = "X";
            this.btnClearTxt.UseVisualStyleBackColor = true;
            this.btnClearTxt.Click += new System.EventHandler(this.BtnClearTxtClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkZip);
            this.groupBox1.Controls.Add(this.radPuro);
            this.groupBox1.Controls.Add(this.radBase64);
            this.groupBox1.Controls.Add(this.radByte);
            this.groupBox1.Location = new System.Drawing.Point(12, 188);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(399, 37);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "FormatoDoEnvio";
            // 
            // chkZip
            // 
            this.chkZip.AutoSize = true;
            this.chkZip.Location = new System.Drawing.Point(183, 19);
            this.chkZip.Name = "chkZip";
            this.chkZip.Size = new System.Drawing.Size(41, 17);
            this.chkZip.TabIndex = 3;
            this.chkZip.Text = "Zip";
            this.chkZip.UseVisualStyleBackColor = true;
            // 
            // radPuro
            // 
            this.radPuro.AutoSize = true;
            this.radPuro.Location = new System.Drawing.Point(6, 19);
            this.radPuro.Name = "radPuro";
            this.radPuro.Size = new System.Drawing.Size(47, 17);
            this.radPuro.TabIndex = 2;
            this.radPuro.Text = "Puro";
            this.radPuro.UseVisualStyleBackColor = true;
            // 
            // radBase64
            // 
            this.radBase64.AutoSize = true;
            this.radBase64.Location = new System.Drawing.Point(116, 19);
            this.radBase64.Name = "radBase64";
            this.radBase64.Size = new System.Drawing.Size(61, 17);
            this.radBase64.TabIndex = 1;
            this.radBase64.Text = "Base64";
            this.radBase64.UseVisualStyleBackColor = true;
            // 
            // radByte
            // 
            this.radByte.AutoSize = true;
            this.radByte.Checked = true;
            this.radByte.Location = new System.Drawing.Point(59, 19);
            this.radByte.Name = "radByte";
            this.radByte.Size = new System.Drawing.Size(51, 17);
            this.radByte.TabIndex = 0;
            this.radByte.TabStop = true;
            this.radByte.Text = "byte[]";
            this.radByte.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radTxt);
            this.groupBox2.Controls.Add(this.radJson);
            this.groupBox2.Controls.Add(this.radXml);
            this.groupBox2.Location = new System.Drawing.Point(12, 231);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(399, 38);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "FormatoDoDado";
            // 
            // radTxt
            // 
            this.radTxt.AutoSize = true;
            this.radTxt.Location = new System.Drawing.Point(107, 19);
            this.radTxt.Name = "radTxt";
            this.radTxt.Size = new System.Drawing.Size(40, 17);
            this.radTxt.TabIndex = 4;
            this.radTxt.Text = "Txt";
            this.radTxt.UseVisualStyleBackColor = true;
            // 
            // radJson
            // 
            this.radJson.AutoSize = true;
            this.radJson.Location = new System.Drawing.Point(54, 19);
            this.radJson.Name = "radJson";
            this.radJson.Size = new System.Drawing.Size(47, 17);
            this.radJson.TabIndex = 3;
            this.radJson.Text = "Json";
            this.radJson.UseVisualStyleBackColor = true;
            // 
            // radXml
            // 
            this.radXml.AutoSize = true;
            this.radXml.Checked = true;
            this.radXml.Location = new System.Drawing.Point(6, 19);
            this.radXml.Name = "radXml";
            this.radXml.Size = new System.Drawing.Size(42, 17);
            this.radXml.TabIndex = 2;
            this.radXml.TabStop = true;
            this.radXml.Text = "Xml";
            this.radXml.UseVisualStyleBackColor = true;
            // 
            // btnPostTextBox
            // 
            this.btnPostTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPostTextBox.Location = new System.Drawing.Point(259, 619);
            this.btnPostTextBox.Name = "btnPostTextBox";
            this.btnPostTextBox.Size = new System.Drawing.Size(152, 23);
            this.btnPostTextBox.TabIndex = 14;
            this.btnPostTextBox.Text = "Postar conteudo da caixa";
            this.btnPostTextBox.UseVisualStyleBackColor = true;
            this.btnPostTextBox.Click += new System.EventHandler(this.BtnPostTextBoxClick);
            // 
            // txtPosicaoChavePrivada
            // 
            this.txtPosicaoChavePrivada.Location = new System.Drawing.Point(139, 38);
            this.txtPosicaoChavePrivada.MaxLength = 128;
            this.txtPosicaoChavePrivada.Name = "txtPosicaoChavePrivada";
            this.txtPosicaoChavePrivada.Size = new System.Drawing.Size(50, 20);
            this.txtPosicaoChavePrivada.TabIndex = 15;
            this.txtPosicaoChavePrivada.Text = "1";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 41);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(121, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Posição Chave Privada:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(195, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(115, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Algoritmo Criptográfico:";
            // 
            // cboAlgoritmoCriptografico
            // 
            this.cboAlgoritmoCriptografico.FormattingEnabled = true;
            this.cboAlgoritmoCriptografico.Location = new System.Drawing.Point(316, 38);
            this.cboAlgoritmoCriptografico.Name = "cboAlgoritmoCriptografico";
            this.cboAlgoritmoCriptografico.Size = new System.Drawing.Size(95, 21);
            this.cboAlgoritmoCriptografico.TabIndex = 18;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 67);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 13);
            this.label7.TabIndex = 20;
            this.label7.Text = "ChavePrivada:";
            // 
            // txtChavePrivada
            // 
            this.txtChavePrivada.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtChavePrivada.Location = new System.Drawing.Point(95, 64);
            this.txtChavePrivada.MaxLength = 128;
            this.txtChavePrivada.Name = "txtChavePrivada";
            this.txtChavePrivada.Size = new System.Drawing.Size(316, 20);
            this.txtChavePrivada.TabIndex = 19;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radInutilizacao);
            this.groupBox3.Controls.Add(this.radEvento);
            this.groupBox3.Controls.Add(this.radAutorizacao);
            this.groupBox3.Location = new System.Drawing.Point(12, 275);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(399, 39);
            this.groupBox3.TabIndex = 21;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Tipo mensagem";
            // 
            // radInutilizacao
            // 
            this.radInutilizacao.AutoSize = true;
            this.radInutilizacao.Location = new System.Drawing.Point(158, 19);
            this.radInutilizacao.Name = "radInutilizacao";
            this.radInutilizacao.Size = new System.Drawing.Size(78, 17);
            this.radInutilizacao.TabIndex = 4;
            this.radInutilizacao.Text = "Inutilização";
            this.radInutilizacao.UseVisualStyleBackColor = true;
            // 
            // radEvento
            // 
            this.radEvento.AutoSize = true;
            this.radEvento.Location = new System.Drawing.Point(93, 19);
            this.radEvento.Name = "radEvento";
            this.radEvento.Size = new System.Drawing.Size(59, 17);
            this.radEvento.TabIndex = 3;
            this.radEvento.Text = "Evento";
            this.radEvento.UseVisualStyleBackColor = true;
            // 
            // radAutorizacao
            // 
            this.radAutorizacao.AutoSize = true;
            this.radAutorizacao.Checked = true;
            this.radAutorizacao.Location = new System.Drawing.Point(6, 19);
            this.radAutorizacao.Name = "radAutorizacao";
            this.radAutorizacao.Size = new System.Drawing.Size(81, 17);
            this.radAutorizacao.TabIndex = 2;
            this.radAutorizacao.TabStop = true;
            this.radAutorizacao.Text = "Autorização";
            this.radAutorizacao.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.radProducao);
            this.groupBox4.Controls.Add(this.radDesenvolvimento);
            this.groupBox4.Controls.Add(this.radHomologacao);
            this.groupBox4.Controls.Add(this.txtURL);
            this.groupBox4.Location = new System.Drawing.Point(10, 90);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(399, 64);
            this.groupBox4.TabIndex = 22;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "URL ServiceBus";
            // 
            // radProducao
            // 
            this.radProducao.AutoSize = true;
            this.radProducao.Location = new System.Drawing.Point(6, 19);
            this.radProducao.Name = "radProducao";
            this.radProducao.Size = new System.Drawing.Size(135, 17);
            this.radProducao.TabIndex = 2;
            this.radProducao.Text = "http://dfe.exemplo.example";
            this.radProducao.UseVisualStyleBackColor = true;
            // 
            // radDesenvolvimento
            // 
            this.radDesenvolvimento.AutoSize = true;
            this.radDesenvolvimento.Checked = true;
            this.radDesenvolvimento.Location = new System.Drawing.Point(6, 42);
            this.radDesenvolvimento.Name = "radDesenvolvimento";
            this.radDesenvolvimento.Size = new System.Drawing.Size(14, 13);
            this.radDesenvolvimento.TabIndex = 1;
            this.radDesenvolvimento.TabStop = true;
            this.radDesenvolvimento.UseVisualStyleBackColor = true;
            // 
            // radHomologacao
            // 
            this.radHomologacao.AutoSize = true;
            this.radHomologacao.Location = new System.Drawing.Point(147, 19);
            this.radHomologacao.Name = "radHomologacao";
            this.radHomologacao.Size = new System.Drawing.Size(152, 17);
            this.radHomologacao.TabIndex = 0;
            this.radHomologacao.Text = "http://qa.exemplo.example/dfe";
            this.radHomologacao.UseVisualStyleBackColor = true;
            // 
            // frmTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(423, 654);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtChavePrivada);
            this.Controls.Add(this.cboAlgoritmoCriptografico);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtPosicaoChavePrivada);
            this.Controls.Add(this.btnPostTextBox);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnClearTxt);
            this.Controls.Add(this.btnViewMessagem);
            this.Controls.Add(this.txtRetorno);
            this.Controls.Add(this.lblRetorno);
            this.Controls.Add(this.btnArquivo);
            this.Controls.Add(this.txtXML);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtIdKeyEmpresa);
            this.Controls.Add(this.btnSendXML);
            this.Name = "frmTest";
            this.Text = "Projeto de testes do ServiceBus";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        Button btnSendXML;
        TextBox txtIdKeyEmpresa;
        Label label1;
        TextBox txtURL;
        Label label3;
        TextBox txtXML;
        Button btnArquivo;
        Label lblRetorno;
        TextBox txtRetorno;
        Button btnViewMessagem;
        Button btnClearTxt;
        GroupBox groupBox1;
        RadioButton radByte;
        RadioButton radBase64;
        GroupBox groupBox2;
        RadioButton radTxt;
        RadioButton radJson;
        RadioButton radXml;
        RadioButton radPuro;
        CheckBox chkZip;
        Button btnPostTextBox;
        TextBox txtPosicaoChavePrivada;
        Label label5;
        Label label6;
        ComboBox cboAlgoritmoCriptografico;
        Label label7;
        TextBox txtChavePrivada;
        GroupBox groupBox3;
        RadioButton radInutilizacao;
        RadioButton radEvento;
        RadioButton radAutorizacao;
        GroupBox groupBox4;
        RadioButton radProducao;
        RadioButton radDesenvolvimento;
        RadioButton radHomologacao;
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Nested type: DFeEnvio

        /// <summary>
        /// The request body that GetMessage serializes; each property name becomes a JSON member
        /// name.
        /// </summary>
        public class DFeEnvio
        {
            string _tipo;

            public string Tipo
            {
                get { return _tipo; }
                set { _tipo = value; }
            }

            /// <summary>
            /// Always set to true by GetMessage.
            /// </summary>
            private bool _sincrono;

            public bool Sincrono
            {
                get { return _sincrono; }
                set { _sincrono = value; }
            }

            private string _transform;

            public string Transform
            {
                get { return _transform; }
                set { _transform = value; }
            }

            /// <summary>
            /// Either null or "position+hex" as built in GetMessage.
            /// </summary>
            private string _hash;

            public string Hash
            {
                get { return _hash; }
                set { _hash = value; }
            }

            /// <summary>
            /// Holds a string for Puro and Base64, or a byte array for byte[] mode. The serializer
            /// output therefore differs by mode.
            /// </summary>
            private object _documento;

            public object Documento
            {
                get { return _documento; }
                set { _documento = value; }
            }
        }

        #endregion
    }
}
