// Stand-in for the DFe ServiceBus API (the real server is not part of this project):
// POST {prefixo}api/dfe/{Enviar|Evento|Inutilizacao} decodes the DFeEnvio that frmTest
// sends and answers with what it read from the request.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace ServiceBus
{
    public class Servidor : IDisposable
    {
        static readonly string[] EndPoints = { "Enviar", "Evento", "Inutilizacao" };
        static readonly Regex FormatoTipo = new Regex(@"^(?:(base64\+)?(byte|zip)\+)?(xml|json|txt)$");

        readonly HttpListener listener = new HttpListener();
        readonly string caminhoBase;

        public Servidor(string prefixo)
        {
            listener.Prefixes.Add(prefixo);
            caminhoBase = new Uri(prefixo).AbsolutePath + "api/dfe/";
        }

        static void Main(string[] args)
        {
            var prefixo = args.Length > 0 ? args[0] : "http://localhost/ServiceBus/";
            new Servidor(prefixo).Iniciar();
            Console.WriteLine("ServiceBus (stand-in) em {0}", prefixo);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Iniciar()
        {
            listener.Start();
            new Thread(Atender) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Atender()
        {
            while (true)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // listener closed
                }
                using (var resposta = contexto.Response)
                {
                    var status = 200;
                    JObject corpo;
                    try
                    {
                        corpo = Responder(contexto.Request, ref status);
                    }
                    catch (Exception erro)
                    {
                        status = 400;
                        corpo = new JObject { ["Mensagem"] = erro.Message };
                    }
                    var bytes = Encoding.UTF8.GetBytes(corpo.ToString(Newtonsoft.Json.Formatting.None));
                    resposta.StatusCode = status;
                    resposta.ContentType = "application/json; charset=utf-8";
                    resposta.OutputStream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        JObject Responder(HttpListenerRequest pedido, ref int status)
        {
            var endPoint = EndPoints.FirstOrDefault(e => pedido.Url.AbsolutePath == caminhoBase + e);
            if (endPoint == null)
            {
                status = 404;
                return new JObject { ["Mensagem"] = "Recurso não encontrado: " + pedido.Url.AbsolutePath };
            }
            var idKeyEmpresa = pedido.Headers["IdKeyEmpresa"];
            if (string.IsNullOrWhiteSpace(idKeyEmpresa))
            {
                status = 401;
                return new JObject { ["Mensagem"] = "IdKeyEmpresa não informado." };
            }
            string texto;
            using (var leitor = new StreamReader(pedido.InputStream, Encoding.UTF8))
                texto = leitor.ReadToEnd();
            var envio = JObject.Parse(texto);
            var tipo = (string)envio["Tipo"];
            return new JObject
            {
                ["EndPoint"] = endPoint,
                ["IdKeyEmpresa"] = idKeyEmpresa,
                ["Tipo"] = tipo,
                ["Sincrono"] = envio["Sincrono"],
                ["Hash"] = envio["Hash"],
                ["Documento"] = Decodificar(tipo, envio["Documento"])
            };
        }

        static string Decodificar(string tipo, JToken documento)
        {
            var formato = FormatoTipo.Match(tipo ?? "");
            if (!formato.Success)
                throw new FormatException("Tipo desconhecido: " + tipo);
            if (!formato.Groups[2].Success)
                return (string)documento;
            var bytes = formato.Groups[1].Success
                ? Convert.FromBase64String((string)documento)
                : ((JArray)documento).ToObject<byte[]>();
            if (formato.Groups[2].Value == "zip")
                using (var zip = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
                using (var saida = new MemoryStream())
                {
                    zip.CopyTo(saida);
                    bytes = saida.ToArray();
                }
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
