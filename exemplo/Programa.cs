// The start: the host's part. It joins the use cases to the host's stand-in infrastructure, then
// reads one message a line from standard input, `MessageName {json}`, sends it on the Bus and
// prints each event (or a query's result) as `Name {json}`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Hospedeiro;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.DependencyInversion;
using Solribex.Domain.Application.Messaging;

namespace Exemplo
{
    public static class Programa
    {
        /// <summary>
        /// Loaded by name when Programa's static fields are initialized; message types are looked
        /// up only among this assembly's exported types.
        /// </summary>
        private static readonly Assembly Mensagens = Assembly.Load(new AssemblyName("Solribex.Capacidade.Aplicacao.Mensagens"));
        /// <summary>
        /// Reading matches property names without regard to case, enums travel as their names in
        /// both directions, and relaxed escaping keeps accented text readable in output.
        /// </summary>
        private static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            Converters = { new JsonStringEnumConverter() },
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        /// <summary>The program's composition: the use cases, then the host's infrastructure.</summary>
        public static ServiceProvider Compor(string pastaImagens)
        {
            var services = new ServiceCollection();
            // Order matters: this container resolves the last registration of a service, so the
            // host's services replace any that the use cases register for the same type.
            new GicEscritorioCapacidadeServicosContainerBuilder().AddTo(services);
            services.AdicionarHospedeiro(pastaImagens);
            // The caller owns the returned provider and must dispose of it, as Main does with
            // using.
            return services.BuildServiceProvider();
        }

        /// <summary>Sends one `MessageName {json}` line and gives back the lines it prints.</summary>
        public static async Task<IEnumerable<string>> Executar(Bus bus, string linha, CancellationToken cancellationToken)
        {
            // The name ends at the first space or brace. Example: `Abc {"X":1}` gives the name Abc
            // and the JSON {"X":1}, while a bare `Abc` sends {}.
            var separador = linha.IndexOfAny(new[] { ' ', '{' });
            var nome = separador < 0 ? linha : linha.Substring(0, separador);
            var json = separador < 0 ? "{}" : linha.Substring(separador).Trim();
            // Matches the simple type name only and takes the first exported Command or Query<>
            // type found; if none is found, the ArgumentException becomes an error line in Main.
            var tipo = Mensagens.GetExportedTypes().FirstOrDefault(t => t.Name == nome && (typeof(Command).IsAssignableFrom(t) || Consulta(t) != null))
                ?? throw new ArgumentException($"No message is named {nome}.");
            var mensagem = JsonSerializer.Deserialize(json, tipo, Json);
            if (mensagem is Command comando)
                return (await bus.Send(comando, cancellationToken)).Select(Linha);

            var resultado = Consulta(tipo).GetGenericArguments()[0];
            // T is known only at run time, so Send<T> is reached through reflection; Single throws
            // InvalidOperationException unless exactly one generic Send exists.
            var envio = (Task)typeof(Bus).GetMethods().Single(m => m.Name == nameof(Bus.Send) && m.IsGenericMethod)
                .MakeGenericMethod(resultado).Invoke(bus, new[] { mensagem, cancellationToken });
            await envio;
            // The awaited task's static type is Task, so its Result is read through reflection.
            return new[] { Linha(envio.GetType().GetProperty(nameof(Task<object>.Result)).GetValue(envio)) };
        }

        public static async Task Main(string[] args)
        {
            // The pictures' folder is the first argument, else "imagens" under the working folder.
            using (var provider = Compor(args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "imagens")))
            {
                var bus = provider.GetRequiredService<Bus>();
                string linha;
                while ((linha = Console.ReadLine()) != null)
                {
                    if (string.IsNullOrWhiteSpace(linha) || linha.TrimStart().StartsWith("#"))
                        continue;
                    try
                    {
                        foreach (var saida in await Executar(bus, linha.Trim(), CancellationToken.None))
                            Console.WriteLine(saida);
                    }
                    catch (Exception erro) when (erro is ArgumentException || erro is JsonException || erro is InvalidOperationException)
                    {
                        // Other exception types are not caught and end the program; the message is
                        // written as a JSON string, so quotes inside it are escaped.
                        Console.WriteLine($"Erro {JsonSerializer.Serialize(erro.Message, Json)}");
                    }
                }
            }
        }

        private static string Linha(object valor)
        {
            // Serializing with the runtime type writes every property of a derived event type, not
            // only those of the declared type.
            return $"{valor.GetType().Name} {JsonSerializer.Serialize(valor, valor.GetType(), Json)}";
        }

        private static Type Consulta(Type tipo)
        {
            return tipo.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(Query<>));
        }
    }
}
