/*
 * Removes a driver identified by a person and vehicle pair. The handler restores the driver and
 * asks over the bus for the sum of references to it. It refuses removal when that sum is positive.
 * Otherwise it prepares a synchronization session and removes the driver in one unit of work. The
 * success event includes the creation date taken from the restored aggregate.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Threading;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMotorista;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Motoristas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Motoristas.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Motoristas.Eventos;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.Motoristas
{
    internal sealed class CasoUsoDescadastrarMotorista : CommandHandler<DescadastrarMotorista>
    {
        private readonly Bus bus;
        private readonly RepositorioMotorista repositorioMotorista;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMotorista comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarMotorista(Bus bus, RepositorioMotorista repositorioMotorista,
            Sincronizador sincronizador, ProvedorComandosSincronizacaoMotorista comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioMotorista = repositorioMotorista;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarMotorista request,
            CancellationToken cancellationToken)
        {
            // The identity is rebuilt from both request integers, matching how the driver was
            // registered.
            var identidade = new IdentidadeMotorista(
                new IdentidadePessoa(request.IdentidadePessoa),
                new IdentidadeVeiculo(request.IdentidadeVeiculo));
            // Null from Restaurar means no driver exists for this pair and becomes
            // MotoristaNaoEncontrado.
            Motorista motorista = await repositorioMotorista.Restaurar(identidade, cancellationToken).NoSync();
            if (motorista == null)
                return Resultado.Evento(
                    new MotoristaNaoEncontrado(request.IdentidadePessoa, request.IdentidadeVeiculo));

            // The reference count is obtained by sending a query through the bus, not from the
            // driver repository.
            SomaReferenciasMotorista referenciasMotorista = await CalcularReferenciasMotorista(identidade, cancellationToken).NoSync();
            // Any positive Total blocks removal; for example Total 2 yields the refusal event,
            // while Total 0, or anything lower, proceeds.
            if (referenciasMotorista.Total > 0)
            {
                return Resultado.Evento(new NaoPermitidoDescadastrarMotoristaComSubordinados(
                    request.IdentidadePessoa, request.IdentidadeVeiculo));
            }

            // Created only after both refusal checks, so a rejected removal leaves no
            // synchronization state.
            SessaoSincronizacao sincronizacao = await sincronizador
                .Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Removal and the synchronization session are written through the same
                // unit-of-work context before Commit.
                await repositorioMotorista.Remover(motorista, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // DataCriacao is read from the aggregate restored before removal, since the request
            // does not carry it.
            return Resultado.Evento(new MotoristaDescadastrado(request.IdentidadePessoa, request.IdentidadeVeiculo,
                motorista.DataCriacao));
        }

        /// <summary>
        /// Returns the bus task directly without awaiting; the caller awaits it with NoSync.
        /// </summary>
        private Task<SomaReferenciasMotorista> CalcularReferenciasMotorista(IdentidadeMotorista identidade,
            CancellationToken cancellationToken)
        {
            return bus.Send(
                new ObterSomaReferenciasMotorista(identidade.Pessoa.Valor, identidade.Veiculo.Valor),
                cancellationToken);
        }
    }
}
