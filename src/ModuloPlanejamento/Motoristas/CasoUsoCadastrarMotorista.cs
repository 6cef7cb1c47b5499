/*
 * Registers a driver, identified by the pair of a person and a vehicle. The request's integers are
 * wrapped once in Atributos. PreValidacao checks the person and then the vehicle, returning the
 * first one missing as an event, or null when both exist. The composite identity is then checked
 * for an existing registration. The private Handle overload builds the Motorista, prepares a
 * synchronization session, and adds both through one unit of work. It returns MotoristaCadastrado
 * built from the new aggregate.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Linq;
using Core.Threading;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMotorista;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Motoristas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Motoristas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Infrastructure.DependencyInversion.Atributos;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.Motoristas
{
    internal sealed class CasoUsoCadastrarMotorista : CommandHandler<CadastrarMotorista>
    {
        private readonly RepositorioMotorista repositorioMotorista;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly RepositorioVeiculo repositorioVeiculo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMotorista comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarMotorista(RepositorioMotorista repositorioMotorista,
            RepositorioPessoa repositorioPessoa, RepositorioVeiculo repositorioVeiculo, Sincronizador sincronizador,
            ProvedorComandosSincronizacaoMotorista comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioMotorista = repositorioMotorista;
            this.repositorioPessoa = repositorioPessoa;
            this.repositorioVeiculo = repositorioVeiculo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarMotorista request,
            CancellationToken cancellationToken)
        {
            // Atributos converts the raw request integers into typed identities once, so every
            // later step reuses the same values.
            var atributos = new Atributos(request.IdentidadePessoa, request.IdentidadeVeiculo, request.DataCriacao);

            // Errors come back as a ready-made event list, and null is the pass signal.
            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
            // A non-null result is returned unchanged, so only one validation event ever reaches
            // the caller.
            if (erros != null)
                return erros;

            // The identity combines both parts. For example, person 7 with vehicle 3 and person 7
            // with vehicle 4 give two different identities, so one person can be registered with
            // several vehicles.
            var identidade = new IdentidadeMotorista(atributos.Pessoa, atributos.Veiculo);

            // Duplicate check runs only after both referenced records are known to exist.
            bool identidadeEncontrada = await repositorioMotorista.Existe(identidade, cancellationToken).NoSync();
            if (identidadeEncontrada)
                return Resultado.Evento(
                    new IdentidadeMotoristaJaExiste(request.IdentidadePessoa, request.IdentidadeVeiculo));

            // Resolves to the private four-argument overload, which does the creation and
            // persistence.
            return await Handle(identidade, request, atributos, cancellationToken).NoSync();
        }

        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos,
            CancellationToken cancellationToken)
        {
            // The person is checked first; when both are missing, only PessoaNaoEncontrada is
            // returned.
            bool pessoaFoiEncontrada = await repositorioPessoa.Existe(atributos.Pessoa, cancellationToken).NoSync();
            if (!pessoaFoiEncontrada)
                return Resultado.Evento(new PessoaNaoEncontrada(atributos.Pessoa.Valor));

            bool veiculoFoiEncontrada = await repositorioVeiculo.Existe(atributos.Veiculo, cancellationToken).NoSync();
            if (!veiculoFoiEncontrada)
                return Resultado.Evento(new VeiculoNaoEncontrado(atributos.Veiculo.Valor));

            // Null here means every check passed; the public Handle depends on this convention.
            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeMotorista identidade,
            CadastrarMotorista request, Atributos atributos, CancellationToken cancellationToken)
        {
            // DataCriacao comes from the request as given, not from the clock.
            var motorista = new Motorista(identidade, atributos.DataCriacao);

            // Synchronization commands are built from the original request, after all rejection
            // paths.
            SessaoSincronizacao sincronizacao = await sincronizador
                .Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Adicionar is used instead of Salvar because the driver is new; both writes share
                // the unit-of-work context.
                await repositorioMotorista.Adicionar(motorista, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // Values are read back from the aggregate, so the event reflects what was stored
            // rather than the raw request.
            return Resultado.Evento(new MotoristaCadastrado(motorista.Identidade.Pessoa.Valor,
                motorista.Identidade.Veiculo.Valor, motorista.DataCriacao));
        }

        /// <summary>
        /// A private readonly struct that only groups the converted request values for passing
        /// between the private methods.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadePessoa Pessoa;
            public readonly IdentidadeVeiculo Veiculo;
            public readonly DateTime DataCriacao;

            /// <summary>
            /// Wraps plain integers in identity types; the DateTime is stored as given.
            /// </summary>
            public Atributos(int pessoa, int veiculo, DateTime dataCriacao)
            {
                Pessoa = new IdentidadePessoa(pessoa);
                Veiculo = new IdentidadeVeiculo(veiculo);
                DataCriacao = dataCriacao;
            }
        }
    }
}
