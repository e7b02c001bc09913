// Stand-in for the device's main looper: the main thread's queue. Posted calls run in order on
// the thread that calls Asienta; async void operations started on it are counted so that the
// screen is printed only once the app has settled.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Dispositivo
{
    sealed class LooperPrincipal : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback Llamada, object Estado)> _cola = new();
        readonly Thread _hilo = Thread.CurrentThread;
        int _operaciones;

        public override void Post(SendOrPostCallback d, object state) => _cola.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == _hilo) { d(state); return; }
            using var hecho = new ManualResetEventSlim();
            Post(s => { d(s); hecho.Set(); }, state);
            hecho.Wait();
        }

        public override SynchronizationContext CreateCopy() => this;
        public override void OperationStarted() => Interlocked.Increment(ref _operaciones);
        public override void OperationCompleted() => Interlocked.Decrement(ref _operaciones);

        /// <summary>
        /// Runs the queued calls until none is left and no async operation is pending (with a short
        /// wait for late posts), or until a minute has passed.
        /// </summary>
        public void Asienta()
        {
            var limite = DateTime.UtcNow.AddMinutes(1);
            while (DateTime.UtcNow < limite)
            {
                bool pendientes = Volatile.Read(ref _operaciones) > 0;
                if (_cola.TryTake(out var tarea, pendientes ? 1000 : 100))
                    tarea.Llamada(tarea.Estado);
                else if (!pendientes)
                    return;
            }
        }
    }
}
