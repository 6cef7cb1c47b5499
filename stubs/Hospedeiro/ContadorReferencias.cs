// Stand-in for the host's reference sums: each ObterSomaReferenciasX is answered by counting the
// stored records that refer to the identity it names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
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
                .Select(p => typeof(TQuery).GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).GetValue(request))
                .ToArray();
            var total = armazem.ContarReferencias(Construir(tipoIdentidade, valores));
            return Task.FromResult((TResult)Activator.CreateInstance(typeof(TResult), total));
        }

        private static object Construir(Type tipo, object[] valores)
        {
            var construtor = tipo.GetConstructors().SingleOrDefault(c => c.GetParameters().Length == valores.Length);
            if (construtor == null)
                return ConstruirAninhada(tipo, new Queue<object>(valores));
            var parametros = construtor.GetParameters();
            var argumentos = parametros.Select((p, i) => p.ParameterType.IsPrimitive ? Convert.ChangeType(valores[i], p.ParameterType) : Construir(p.ParameterType, new[] { valores[i] }));
            return Activator.CreateInstance(tipo, argumentos.ToArray());
        }

        // A composite identity that holds another composite one, e.g. IdentidadeMissao(IdentidadeContratoOperacional,
        // IdentidadeTalhao) from three values: each part takes as many of the values, in order, as it has int leaves.
        private static object ConstruirAninhada(Type tipo, Queue<object> valores)
        {
            if (tipo.IsPrimitive)
                return Convert.ChangeType(valores.Dequeue(), tipo);
            var argumentos = tipo.GetConstructors().Single().GetParameters().Select(p => ConstruirAninhada(p.ParameterType, valores)).ToArray();
            return Activator.CreateInstance(tipo, argumentos);
        }
    }
}
