using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Exemplo;
using Hospedeiro;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento;
using Solribex.Domain.Application.Messaging;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program as the start joins it, over a fresh store and a picture folder of its own;
    /// unless told otherwise, the store's structure is created first, with no seed data.
    /// </summary>
    public sealed class Sistema : IDisposable
    {
        private readonly ServiceProvider provider;

        public Sistema(bool inicializar = true)
        {
            Pasta = Path.Combine(Path.GetTempPath(), "testes-" + Guid.NewGuid().ToString("N"));
            provider = Programa.Compor(Pasta);
            Bus = provider.GetRequiredService<Bus>();
            Armazem = provider.GetRequiredService<ArmazemMemoria>();
            if (inicializar)
                Enviar(new InicializarDados(false));
        }

        public string Pasta { get; }

        public Bus Bus { get; }

        public ArmazemMemoria Armazem { get; }

        public List<EventMessage> Enviar(Command comando)
        {
            return Bus.Send(comando, CancellationToken.None).GetAwaiter().GetResult().ToList();
        }

        /// <summary>Sends a command that must answer with one event of type T, and gives it back.</summary>
        public T Evento<T>(Command comando)
        {
            return Assert.IsType<T>(Assert.Single(Enviar(comando)));
        }

        /// <summary>Copies of every stored record of type T.</summary>
        public List<T> Todos<T>()
        {
            return Armazem.Todos(typeof(T)).Cast<T>().ToList();
        }

        public T Consultar<T>(Query<T> consulta)
        {
            return Bus.Send(consulta, CancellationToken.None).GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            provider.Dispose();
            if (Directory.Exists(Pasta))
                Directory.Delete(Pasta, true);
        }
    }
}
