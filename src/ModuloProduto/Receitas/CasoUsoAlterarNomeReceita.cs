/*
 * Handles renaming a recipe. It loads the aggregate, applies the new NomeEntidade, and stops early
 * when the aggregate reports no change or when the repository already holds the new name.
 * Otherwise it starts a synchronization session from the request, then saves the recipe and that
 * session in one unit of work before committing. The result is one event (not found, name already
 * exists, or name changed), or no event at all for an unchanged name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas;
using Solribex.Dominio.Aplicacao;
using System.Threading;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Application;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Eventos;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.Receitas
{
    internal sealed class CasoUsoAlterarNomeReceita : CommandHandler<AlterarNomeReceita>
    {
        private readonly RepositorioReceita repositorioReceita;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoReceita comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeReceita(
            RepositorioReceita repositorioReceita,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoReceita comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioReceita = repositorioReceita;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeReceita request, CancellationToken cancellationToken)
        {
            Receita receita = await repositorioReceita
                .Restaurar(new IdentidadeReceita(request.Identidade), cancellationToken)
                .NoSync();

            if (receita == null)
            {
                return Resultado.Evento(new ReceitaNaoEncontrada(request.Identidade));
            }

            var nome = new NomeEntidade(request.NovoNome);
            var eventos = receita.AlterarNome(nome);
            
            // This check comes before the uniqueness lookup, so resubmitting the current name
            // never reaches NomeExiste and yields no event instead of a conflict.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            {
                return Resultado.NenhumEvento;
            }
            
            // The aggregate has already been renamed in memory above. Returning the conflict here
            // leaves that change unsaved, because Salvar is never reached.
            if (await repositorioReceita
                .NomeExiste(nome, cancellationToken)
                .NoSync())
            {
                return Resultado.Evento(new NomeReceitaJaExiste(nome.Valor));
            }

            SessaoSincronizacao sincronizacao = await sincronizador
                .Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken)
                .NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The recipe and the sync session share unitOfWork.Context, so the single Commit
                // below covers both writes.
                await repositorioReceita.Salvar(receita, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new NomeReceitaAlterado(request.Identidade, request.NovoNome));
        }
    }
}
