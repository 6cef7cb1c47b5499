// Stand-in for the host's reference sums: each ObterSomaReferenciasX is answered by counting the
// stored records that refer to the identity it names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoOperacional;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoTatico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Domain.Application.Messaging;

namespace Hospedeiro
{
    public sealed class ContadorReferencias<TQuery, TResult> : QueryHandler<TQuery, TResult> where TQuery : Query<TResult>
    {
        private const string Prefixo = "ObterSomaReferencias";
        private readonly ArmazemMemoria armazem;

        public ContadorReferencias(ArmazemMemoria armazem)
        {
            this.armazem = armazem;
        }

        public Task<TResult> Handle(TQuery request, CancellationToken cancellationToken)
        {
            // The identity type is named after the query: ObterSomaReferenciasEmpresa asks about
            // an IdentidadeEmpresa, built from the query's values in its constructor's order.
            var nomeIdentidade = "Identidade" + typeof(TQuery).Name.Substring(Prefixo.Length);
            var tipoIdentidade = Registro.Modelo.GetTypes().Single(t => t.Name == nomeIdentidade);
            var valores = typeof(TQuery).GetConstructors().Single().GetParameters()
                .Select(p => typeof(TQuery).GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).GetValue(request));
            var identidade = Construir(tipoIdentidade, new Queue<object>(valores));
            var total = armazem.ContarReferencias(identidade) + ContarSubordinados(identidade);
            return Task.FromResult((TResult)Activator.CreateInstance(typeof(TResult), total));
        }

        // No record holds a contract's identity: a tactical contract belongs to the strategic contract
        // of its micro-planning's plan and its activity's type, an operational contract to the tactical
        // contract of its service order's micro-planning and its operation's activity.
        private long ContarSubordinados(object identidade)
        {
            if (identidade is IdentidadeContratoEstrategico estrategico)
                return armazem.Todos(typeof(ContratoTatico)).Cast<ContratoTatico>().LongCount(c =>
                    Equals(Ler<MicroPlanejamento>(c.Identidade.MicroPlanejamento)?.Planejamento, estrategico.Planejamento)
                    && Equals(Ler<Atividade>(c.Identidade.Atividade)?.TipoAtividade, estrategico.TipoAtividade));
            if (identidade is IdentidadeContratoTatico tatico)
                return armazem.Todos(typeof(ContratoOperacional)).Cast<ContratoOperacional>().LongCount(c =>
                    Equals(Ler<OrdemServico>(c.Identidade.OrdemServico)?.MicroPlanejamento, tatico.MicroPlanejamento)
                    && Equals(Ler<Operacao>(c.Identidade.Operacao)?.Atividade, tatico.Atividade));
            return 0;
        }

        private T Ler<T>(object identidade) where T : class
        {
            return (T)armazem.Ler(typeof(T), identidade);
        }

        // Each part of a composite identity takes, in order, as many of the values as it has numbers:
        // IdentidadeMissao(IdentidadeContratoOperacional, IdentidadeTalhao) is built from three.
        private static object Construir(Type tipo, Queue<object> valores)
        {
            if (tipo.IsPrimitive)
                return Convert.ChangeType(valores.Dequeue(), tipo);
            var argumentos = tipo.GetConstructors().Single().GetParameters().Select(p => Construir(p.ParameterType, valores)).ToArray();
            return Activator.CreateInstance(tipo, argumentos);
        }
    }
}
