/*
 * Handles removal of a recipe. It loads the aggregate, asks the bus for the number of references
 * to it, and removes it only when that total is not positive. The removal and the synchronization
 * session built from the request are written in one unit of work and committed together. The
 * possible outcomes are a not-found event, a refusal event when references exist, or
 * ReceitaDescadastrada.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas;
using Solribex.Dominio.Aplicacao;
using System.Threading;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.ComponenteRegistrador;
using Solribex.Domain.Application;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Dados;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.Receitas
{
    internal sealed class CasoUsoDescadastrarReceita : CommandHandler<DescadastrarReceita>
    {
        /// <summary>
        /// Used only to send the reference-count query in CalcularReferenciasReceita.
        /// </summary>
        private readonly Bus bus;

        private readonly RepositorioReceita repositorioReceita;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoReceita comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;


        public CasoUsoDescadastrarReceita(
            Bus bus,
            RepositorioReceita repositorioReceita,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoReceita comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioReceita = repositorioReceita;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarReceita request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeReceita(request.Identidade);

            Receita receita = (await repositorioReceita.Restaurar(identidade, cancellationToken).NoSync());
            
            // The recipe is restored first because Remover needs the aggregate. This also means a
            // missing recipe is reported before any reference count is requested.
            if (receita == null)
            {
                return Resultado.Evento(new ReceitaNaoEncontrada(request.Identidade));
            }

            SomaReferenciasReceita referenciasReceita = await CalcularReferenciasReceita(identidade, cancellationToken).NoSync();

            // Any positive total blocks removal: a total of 1 returns the refusal event and
            // nothing is written, while a total of 0 continues.
            if (referenciasReceita.Total > 0)
            {
                return Resultado.Evento(new NaoPermitidoDescadastrarReceitaComSubordinados(identidade.Valor));
            }

            // The reference count is taken before the session and the unit of work exist, so it
            // sits outside the transaction that performs the removal.
            SessaoSincronizacao sincronizacao = await sincronizador
                .Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken)
                .NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioReceita.Remover(receita, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }
            
            return Resultado.Evento(new ReceitaDescadastrada(request.Identidade));
        }

        /// <summary>
        /// Sends an ObterSomaReferenciasReceita query carrying the raw identity value and returns
        /// the bus task directly, so the caller awaits the reply.
        /// </summary>
        private Task<SomaReferenciasReceita> CalcularReferenciasReceita(IdentidadeReceita identidade, CancellationToken cancellationToken)
        {
            return bus.Send<SomaReferenciasReceita>(
                new ObterSomaReferenciasReceita(identidade.Valor),
                cancellationToken);
        }
    }
}
