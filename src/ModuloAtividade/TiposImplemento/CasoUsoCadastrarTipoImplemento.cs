/*
 * Registers a new implement type from either of two commands: one where the repository generates
 * the identity and one where the caller supplies it. Both build the same Atributos and reject a
 * name already in use through PreValidacao. They then converge on the private Handle, which
 * creates the aggregate, initializes a synchronization session and saves both in one unit of work.
 * The ComIdentidade path also rejects an identity that already exists. Failures come back as event
 * messages, not exceptions.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplemento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Application;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposImplemento
{
    internal sealed class CasoUsoCadastrarTipoImplemento :
        CommandHandler<CadastrarTipoImplemento>,
        CommandHandler<CadastrarTipoImplementoComIdentidade>
    {
        private readonly RepositorioTipoImplemento repositorioTipoImplemento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoImplemento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarTipoImplemento(RepositorioTipoImplemento repositorioTipoImplemento,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoTipoImplemento comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoImplemento = repositorioTipoImplemento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        #region Interface Command

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoImplemento request,
            CancellationToken cancellationToken)
        {
            Atributos atributos = new Atributos(nome: request.Nome, checklistImplemento: request.ChecklistImplemento);

            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken)
                .NoSync();
            // PreValidacao returns null when the name is free, so a non-null result is an error
            // list returned as is.
            if (erros != null) return erros;

            // The repository is asked for a new identity only after validation passes, so it is
            // not called for a rejected name.
            IdentidadeTipoImplemento identidade = await repositorioTipoImplemento.CriarNovaIdentidade(cancellationToken)
                .NoSync();
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoImplementoComIdentidade request,
            CancellationToken cancellationToken)
        {
            Atributos atributos = new Atributos(nome: request.Nome, checklistImplemento: request.ChecklistImplemento);

            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken)
                .NoSync();
            // The name check runs before the identity check, so a request with both a taken name
            // and an existing identity gets NomeTipoImplementoJaExiste.
            if (erros != null) return erros;

            IdentidadeTipoImplemento identidade = new IdentidadeTipoImplemento(request.Identidade);
            bool identidadeEncontrada = await repositorioTipoImplemento.Existe(identidade: identidade,
                    cancellationToken: cancellationToken)
                .NoSync();
            if (identidadeEncontrada) return Resultado.Evento(new TipoImplementoJaExiste(request.Identidade));

            // The request is passed where a CadastrarTipoImplemento is expected, so this command
            // type must convert to it; only the identity source differs between the two paths.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        #endregion

        /// <summary>
        /// Converts raw request values into domain values once, so both public paths validate and
        /// build the aggregate from the same objects.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly IdentidadeChecklistImplemento ChecklistImplemento;

            public Atributos(string nome, int? checklistImplemento)
            {
                Nome = new NomeEntidade(nome);
                // An absent checklist stays null instead of becoming an identity: 7 becomes
                // IdentidadeChecklistImplemento(7), while null leaves the type without a
                // checklist.
                ChecklistImplemento = checklistImplemento.HasValue
                    ? new IdentidadeChecklistImplemento(checklistImplemento.Value)
                    : null;
            }
        }

        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos,
            CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioTipoImplemento.NomeExiste(nome: atributos.Nome,
                    cancellationToken: cancellationToken)
                .NoSync();
            if (nomeFoiEncontrado) return Resultado.Evento(new NomeTipoImplementoJaExiste(atributos.Nome.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeTipoImplemento identidade,
            Atributos atributos,
            CadastrarTipoImplemento request,
            CancellationToken cancellationToken)
        {
            TipoImplemento tipoImplemento = new TipoImplemento(identidade: identidade,
                nome: atributos.Nome,
                checklistImplemento: atributos.ChecklistImplemento);

            // The synchronization commands receive the final identity value, whether generated or
            // caller-supplied, and the session is initialized before the unit of work opens.
            SessaoSincronizacao sincronizacao = await sincronizador
                .Inicializar(comandosSincronizacao.CriarComandos(request, identidade: identidade.Valor), cancellationToken)
                .NoSync();

            // Adding the aggregate and saving the session share one context and one Commit, so a
            // throw in either skips the Commit.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin()
                    .NoSync();
                await repositorioTipoImplemento.Adicionar(tipoImplemento, unitOfWork.Context)
                    .NoSync();
                await sincronizacao.Salvar(unitOfWork.Context)
                    .NoSync();
                unitOfWork.Commit();
            }

            // The event reads its values back from the created aggregate, and a missing checklist
            // is reported as null through the null-conditional.
            return Resultado.Evento(new TipoImplementoCadastrado(
                tipoImplementoCadastrado: tipoImplemento.Identidade.Valor,
                nome: tipoImplemento.Nome.Valor,
                checklist: tipoImplemento.ChecklistImplemento?.Valor));
        }
    }
}
