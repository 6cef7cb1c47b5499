/*
 * Changes the make, model, power and width of a stored vehicle. Handle restores the vehicle by
 * identity, wraps each request value that is present in its domain type, and lets the vehicle
 * report whether anything changed. Only when something did change does it prepare a
 * synchronization session from the request, then save the vehicle and that session in one unit of
 * work and commit. The caller gets a not-found event, no events, or one event describing the
 * change.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Eventos = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;
using MarcaMaquina = Solribex.Capacidade.Dominio.Escritorio.Modelo.MarcaMaquina;
using ModeloMaquina = Solribex.Capacidade.Dominio.Escritorio.Modelo.ModeloMaquina;
using Largura = Solribex.Mathematics.Model.Dimensions.Length.Metre;
using Potencia = Solribex.Mathematics.Model.Dimensions.Power.Horsepower;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Veiculos
{
    internal sealed class CasoUsoAlterarCaracteristicasVeiculo : CommandHandler<AlterarCaracteristicasVeiculo>
    {
        private readonly RepositorioVeiculo repositorioVeiculo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoVeiculo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarCaracteristicasVeiculo(RepositorioVeiculo repositorioVeiculo, Sincronizador sincronizador, ProvedorComandosSincronizacaoVeiculo comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioVeiculo = repositorioVeiculo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<System.Collections.Generic.IEnumerable<EventMessage>> Handle(AlterarCaracteristicasVeiculo request, CancellationToken cancellationToken)
        {
            var veiculo = await repositorioVeiculo.Restaurar(new IdentidadeVeiculo(request.Identidade), cancellationToken).NoSync();

            // An unknown identity ends the command with a not-found event, and nothing is
            // synchronized or saved.
            if (veiculo == null)
                return Resultado.Evento(new Eventos.VeiculoNaoEncontrado(request.Identidade));

            // A value missing from the request stays null and reaches the vehicle as null, not as
            // a default value.
            var marcaVeiculo = request.NovaMarca != null ? new MarcaMaquina(request.NovaMarca) : null;
            var modeloVeiculo = request.NovoModelo != null ? new ModeloMaquina(request.NovoModelo) : null;
            var larguraVeiculo = request.NovaLargura != null ? new Largura(request.NovaLargura.Value) : default(Largura?);
            var potenciaVeiculo = request.NovaPotencia != null ? new Potencia(request.NovaPotencia.Value) : default(Potencia?);

            // Power is passed before width here, the reverse of their order in the request and in
            // the event.
            var eventos = veiculo.DefinirCaracteristicas(marcaVeiculo, modeloVeiculo, potenciaVeiculo,larguraVeiculo);

            // When the vehicle reports no change, the result is empty and no session is prepared
            // or saved.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The session is prepared before the unit of work is created, so the unit of work is
            // never opened if this step throws.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Both saves go through the same unit-of-work context, and Commit is reached only
                // after both have returned.
                await repositorioVeiculo.Salvar(veiculo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event carries the raw request values rather than the converted domain values, so
            // an absent value is absent here too.
            return Resultado.Evento(new Eventos.CaracteristicasVeiculoAlterado(request.Identidade, request.NovaMarca, request.NovoModelo, request.NovaPotencia,request.NovaLargura));
        }
    }
}
