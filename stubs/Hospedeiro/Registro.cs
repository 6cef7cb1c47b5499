// Stand-in for the host's composition: one method registers the whole infrastructure.
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Solribex.Capacidade.Dominio.Escritorio.CasosDeUso;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Hospedeiro
{
    public static class Registro
    {
        internal static readonly Assembly Mensagens = Assembly.Load(new AssemblyName("Solribex.Capacidade.Aplicacao.Mensagens"));
        internal static readonly Assembly Modelo = Assembly.Load(new AssemblyName("Solribex.Capacidade.Dominio.Modelo"));

        /// <summary>
        /// Registers the store, the unit of work, the Bus, synchronization, the image service
        /// (pictures under <paramref name="pastaImagens"/>), every repository of this assembly (each is a
        /// RepositorioInicializavel) under its interfaces, and a reference sum for every ObterSomaReferenciasX message.
        /// </summary>
        public static IServiceCollection AdicionarHospedeiro(this IServiceCollection services, string pastaImagens)
        {
            services.AddSingleton<ArmazemMemoria>();
            services.AddSingleton<UnitOfWorkFactory, WorkContextUnitOfWorkFactory>();
            services.AddSingleton<Bus, ServiceProviderBus>();
            services.AddSingleton<Sincronizador, SincronizadorMemoria>();
            services.AddSingleton<ServicoImagem>(new ServicoImagemArquivos(pastaImagens));

            foreach (var provedor in typeof(ServicoImagem).Assembly.GetExportedTypes().Where(t => t.IsInterface && t.Name.StartsWith("ProvedorComandosSincronizacao")))
                services.AddSingleton(provedor, DispatchProxy.Create(provedor, typeof(ProvedorComandosSincronizacao)));

            foreach (var repositorio in typeof(Registro).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(RepositorioInicializavel).IsAssignableFrom(t)))
            {
                services.AddSingleton(repositorio);
                foreach (var contrato in repositorio.GetInterfaces())
                    services.AddSingleton(contrato, provider => provider.GetRequiredService(repositorio));
            }

            foreach (var consulta in Mensagens.GetTypes().Where(t => t.Name.StartsWith("ObterSomaReferencias")))
            {
                var resultado = consulta.GetInterfaces().Single(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(Query<>)).GetGenericArguments()[0];
                services.AddSingleton(typeof(QueryHandler<,>).MakeGenericType(consulta, resultado), typeof(ContadorReferencias<,>).MakeGenericType(consulta, resultado));
            }

            return services;
        }
    }
}
