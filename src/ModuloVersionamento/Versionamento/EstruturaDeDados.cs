/*
 * Carries out the data setup steps requested during versioning. It keeps a fixed array of
 * initializable repositories whose structure it creates, and a bus through which a fixed list of
 * initial commands is sent. Each step runs one operation at a time in order, so a failure stops
 * the remaining ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Validation;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVersionamento.Versionamento
{
    internal sealed class EstruturaDeDados
    {
        private readonly Bus bus;
        /// <summary>
        /// Fixed at construction, so every CriarEstrutura call walks the same repositories in the
        /// same order.
        /// </summary>
        private readonly RepositorioInicializavel[] repositorios;

        public EstruturaDeDados(Bus bus, IEnumerable<RepositorioInicializavel> repositorios)
        {
            this.bus = bus;
            // Resolution ends quietly at a repository whose resolution throws, and those before it
            // are materialized once into an array so every call uses the same set.
            this.repositorios = repositorios.IgnoreErrors().ToArray();
        }

        public async Task CriarEstrutura(CancellationToken cancellationToken)
        {
            // Each repository finishes before the next starts; if one throws, the loop stops and
            // later repositories are not reached.
            foreach (var repositorio in repositorios)
                await repositorio.CriarEstrutura(cancellationToken).NoSync();
        }

        public async Task PreencherDadosIniciais(CancellationToken cancellationToken)
        {
            // Commands are sent one at a time in the order DadosIniciais yields them, and a
            // failing Send stops the rest.
            foreach (var comando in DadosIniciais())
                await bus.Send(comando, cancellationToken).NoSync();
        }

        public Task MigrarDados(Version de, Version para, CancellationToken cancellationToken)
        {
            Requires.NotNull(de, nameof(de));
            Requires.NotNull(para, nameof(para));
            Requires.NotNullAllowStructs(cancellationToken, nameof(cancellationToken));

            throw new NotImplementedException();
        }

        /// <summary>
        /// Yields the three CadastrarFrota commands first, then the four commands with explicit
        /// identities; the sequence is lazy, so each command is built only when
        /// PreencherDadosIniciais reaches it.
        /// </summary>
        private static IEnumerable<Command> DadosIniciais()
        {
            yield return new CadastrarFrota("Posto e Oficina");
            yield return new CadastrarFrota("Tratores");
            yield return new CadastrarFrota("Colhedoras");

            yield return new CadastrarEmpresaComIdentidade(-1, "Solribex", "Brasil", "SP", "Guarulhos");
            yield return new CadastrarFazendaComIdentidade(-1, "Genérico", -1);
            yield return new CadastrarBlocoComIdentidade(-1, -1, "Genérico");
            yield return new CadastrarTalhaoComIdentidade(-1, -1, "Genérico");
        }
    }
}
