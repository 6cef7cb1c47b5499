/*
 * Renames an operation. It loads the aggregate by identity and applies the new name in memory,
 * then stops early if the operation is missing, the name is unchanged, or the name is already in
 * use. Only after those checks does it build synchronization commands from the request and start a
 * sync session. It then saves the aggregate and the session in one unit of work so that both are
 * committed together. Every outcome, including a rejection, is returned as events rather than
 * thrown.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Operacoes
{
    internal sealed class CasoUsoAlterarNomeOperacao : CommandHandler<AlterarNomeOperacao>
    {
        private readonly RepositorioOperacao repositorioOperacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoOperacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeOperacao(RepositorioOperacao repositorioOperacao, Sincronizador sincronizador, ProvedorComandosSincronizacaoOperacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioOperacao = repositorioOperacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeOperacao request, CancellationToken cancellationToken)
        {
            IdentidadeOperacao identidade = new IdentidadeOperacao(request.Identidade);
            Operacao operacao = await repositorioOperacao.Restaurar(identidade, cancellationToken);

            // A null from Restaurar means no stored operation has this identity, so the caller
            // gets an OperacaoNaoEncontrada event instead of an error.
            if (operacao == null)
                return Resultado.Evento(new OperacaoNaoEncontrada(request.Identidade));

            NomeEntidade nome = new NomeEntidade(request.NovoNome);
            var eventos = operacao.AlterarNome(nome);

            // The aggregate reports an identical name with NenhumaAlteracaoFoiRealizada. Returning
            // no events here also skips the uniqueness query, so renaming an operation to its
            // current name never fails as a duplicate.
            if (eventos.ContainsAnyOfType<Solribex.Dominio.Modelo.NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            bool nomeFoiEncontrado = await repositorioOperacao.NomeExiste(nome, cancellationToken);

            // The aggregate has already been renamed in memory, but returning here leaves it
            // unsaved and no sync session is started.
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeOperacaoJaExiste(nome.Valor));

            var comandos = comandosSincronizacao.CriarComandos(request);
            var sessaoDeSincronizacao = await sincronizador.Inicializar(comandos, cancellationToken);

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin();

                await repositorioOperacao.Salvar(operacao, unitOfWork.Context);
                await sessaoDeSincronizacao.Salvar(unitOfWork.Context);

                unitOfWork.Commit();
            }

            return Resultado.Evento(new NomeOperacaoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
