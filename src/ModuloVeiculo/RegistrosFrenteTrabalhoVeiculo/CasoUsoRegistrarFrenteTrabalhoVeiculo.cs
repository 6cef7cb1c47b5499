/*
 * Reacts to a change of a vehicle's work front by recording a dated link between that work front
 * and the vehicle. The event is dropped without error when it carries no work-front identity, or
 * when either the work front or the vehicle cannot be found. Otherwise it builds a new record
 * keyed by the current UTC time plus both identities. It prepares a synchronization from a
 * registration command carrying those same three values. Then, inside one unit of work, it adds
 * the record and saves the synchronization before committing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoRegistroFrenteTrabalhoVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.RegistrosFrenteTrabalhoVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.RegistrosFrenteTrabalhoVeiculo
{
    internal sealed class CasoUsoRegistrarFrenteTrabalhoVeiculo : EventMessageHandler<FrenteTrabalhoVeiculoAlterada>
    {
        private readonly RepositorioRegistroFrenteTrabalhoVeiculo repositorioFrenteTrabalhoVeiculo;
        private readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;
        private readonly RepositorioVeiculo repositorioVeiculo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoRegistroFrenteTrabalhoVeiculo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRegistrarFrenteTrabalhoVeiculo(RepositorioRegistroFrenteTrabalhoVeiculo repositorioFrenteTrabalhoVeiculo, RepositorioFrenteTrabalho repositorioFrenteTrabalho, RepositorioVeiculo repositorioVeiculo, Sincronizador sincronizador, ProvedorComandosSincronizacaoRegistroFrenteTrabalhoVeiculo comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFrenteTrabalhoVeiculo = repositorioFrenteTrabalhoVeiculo;
            this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
            this.repositorioVeiculo = repositorioVeiculo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }
        
        /// <summary>
        /// Returns a plain Task, so, unlike the command handlers, nothing tells the caller why an
        /// event was skipped. Every early return leaves no record and no synchronization behind.
        /// </summary>
        public async Task Handle(FrenteTrabalhoVeiculoAlterada evento, CancellationToken cancellationToken)
        {
            // A null work front means there is nothing to link, so no record is written.
            if (!evento.IdentidadeFrenteTrabalho.HasValue) return;

            var identidadeFrenteTrabalho = new IdentidadeFrenteTrabalho(evento.IdentidadeFrenteTrabalho.Value);
            var identidadeVeiculo = new IdentidadeVeiculo(evento.Identidade);

            var frenteTrabalhoFoiEncontrada = await repositorioFrenteTrabalho.Existe(identidadeFrenteTrabalho, cancellationToken).NoSync();
            if (!frenteTrabalhoFoiEncontrada) return;

            var veiculoFoiEncontrado = await repositorioVeiculo.Existe(identidadeVeiculo, cancellationToken).NoSync();
            if (!veiculoFoiEncontrado) return;

            // Because DateTime.UtcNow is part of the identity, two events for the same front and
            // vehicle handled a few seconds apart produce two distinct records rather than a
            // duplicate.
            var identidade = new IdentidadeRegistroFrenteTrabalhoVeiculo(DateTime.UtcNow, identidadeFrenteTrabalho, identidadeVeiculo);
            var frenteTrabalhoVeiculo = new RegistroFrenteTrabalhoVeiculo(identidade);

            // The command is built from the identity's own parts, so the synchronized data carries
            // exactly the same timestamp as the stored record.
            var comando = comandosSincronizacao.CriarComandos(new CadastrarRegistroFrenteTrabalhoVeiculo(identidade.Data, identidade.FrenteTrabalho.Valor, identidade.Veiculo.Valor));
            // The synchronization is prepared before the unit of work opens, so if this step
            // throws, nothing has been written yet.
            var sincronizacao = await sincronizador.Inicializar(comando, cancellationToken).NoSync();

            // Adding the record and saving the synchronization share one context, and Commit is
            // reached only when both awaited writes finish without throwing.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioFrenteTrabalhoVeiculo.Adicionar(frenteTrabalhoVeiculo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
        }
    }
}
