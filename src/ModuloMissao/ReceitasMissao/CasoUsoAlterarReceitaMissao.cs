/*
 * Splits one ReceitaMissao update into three narrower commands, for DosagemHectare, TotalProduto
 * and NumeroControlador, and sends them over the bus. Each Send is awaited before the next begins.
 * The events each one returns are appended, in that order, to the single list that Handle returns.
 * No repository or unit of work is used here, so persistence for each change happens wherever the
 * bus delivers its command.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model.Extensions;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloMissao.ReceitasMissao
{
    internal sealed class CasoUsoAlterarReceitaMissao :
        CommandHandler<AlterarReceitaMissao>
    {
        private readonly Bus bus;

        public CasoUsoAlterarReceitaMissao(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            AlterarReceitaMissao request,
            CancellationToken cancellationToken)
        {
            // Collects the events of all three sends. Every command gets the same four identity
            // ids, and only the new value differs.
            var eventos = new List<EventMessage>();

            // The sends are sequential, so if one throws, the later commands are not sent, and
            // changes made by earlier ones are not undone here.
            eventos.AddRange(
                await this.bus.Send(
                    new AlterarDosagemHectareReceitaMissao(
                        request.IdentidadeReceita,
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao,
                        request.IdentidadeTalhao,
                        request.NovaDosagemHectare),
                    cancellationToken).NoSync());

            // AlterarTotalProdutoReceitaMissao is the command type handled by
            // CasoUsoAlterarTotalProdutoReceitaMissao, whose no-change path contributes
            // Resultado.NenhumEvento to this list.
            eventos.AddRange(
                await this.bus.Send(
                    new AlterarTotalProdutoReceitaMissao(
                        request.IdentidadeReceita,
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao,
                        request.IdentidadeTalhao,
                        request.NovoTotalProduto),
                    cancellationToken).NoSync());

            eventos.AddRange(
                await this.bus.Send(
                    new AlterarNumeroControladorReceitaMissao(
                        request.IdentidadeReceita,
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao,
                        request.IdentidadeTalhao,
                        request.NovoNumeroControlador),
                    cancellationToken).NoSync());

            return eventos;
        }
    }
}
