/*
 * Handles the command that adds a person as a responsible of a farm. Handle restores the farm,
 * checks that the person exists and asks the aggregate to add the responsible. It stops early when
 * the aggregate reports no change. Otherwise it builds synchronization commands from the request,
 * saves the farm and the synchronization data in one unit of work, and returns
 * ResponsavelFazendaAdicionado.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoFazenda;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Modelo;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Fazendas
{
    internal sealed class CasoUsoAdicionarResponsavelFazenda : CommandHandler<AdicionarResponsavelFazenda>
    {
        private readonly RepositorioFazenda repositorioFazenda;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFazenda comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAdicionarResponsavelFazenda(RepositorioFazenda repositorioFazenda, RepositorioPessoa repositorioPessoa, Sincronizador sincronizador, ProvedorComandosSincronizacaoFazenda comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFazenda = repositorioFazenda;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// The lookups run in a fixed order: the farm is checked first, so when both the farm and
        /// the person are missing only FazendaNaoEncontrada is returned.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(AdicionarResponsavelFazenda request, CancellationToken cancellationToken)
        {
            var fazenda = await repositorioFazenda.Restaurar(new Capacidade.Dominio.Estrutura.Modelo.ModuloLocal.IdentidadeFazenda(request.Identidade), cancellationToken).NoSync();

            if (fazenda == null)
                return Resultado.Evento(new FazendaNaoEncontrada(request.Identidade));

            // The person is only tested for existence, not loaded, and the same identity value is
            // reused for the check and for the aggregate call.
            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();

            if (!pessoaExiste)
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            var eventos = fazenda.AdicionarResponsavel(identidadePessoa);

            // The change is made in memory first. If its events include
            // NenhumaAlteracaoFoiRealizada, the handler returns NenhumEvento and never reaches
            // synchronization or the unit of work.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization is initialized before the unit of work is opened, and only once a
            // real change exists.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The farm and the synchronization data are written through the same unit of work
            // context. Commit is reached only after both saves complete; if either throws, the
            // using block disposes the unit of work without calling Commit.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioFazenda.Salvar(fazenda, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new ResponsavelFazendaAdicionado(request.Identidade, request.IdentidadePessoa));
        }
    }
}
