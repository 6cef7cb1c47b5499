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
                .Select(p => typeof(TQuery).GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).GetValue(request));
            var total = armazem.ContarReferencias(Construir(tipoIdentidade, new Queue<object>(valores)));
            return Task.FromResult((TResult)Activator.CreateInstance(typeof(TResult), total));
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
