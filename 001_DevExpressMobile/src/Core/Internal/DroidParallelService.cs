/*
 * Maps the parallel-execution interface onto the Task Parallel Library. Invoke runs actions
 * concurrently, and ForEach splits an integer range into chunks processed with per-worker
 * accumulators.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using DevExpress.Mobile.Core.Internal;

namespace DevExpress.Mobile.Core.Internal {
	public class DroidParallelService : IParallelService {
		public void Invoke(params Action[] actions) {
			Parallel.Invoke(actions);
		}
		public void ForEach<TLocal>(int fromInclusive, int toExclusive, int rangeSize, Func<TLocal> init, Func<Tuple<int, int>, TLocal, TLocal> partial, Action<TLocal> final) {
			// Partitioner yields [start, end) tuples of at most rangeSize, so 0, 10, 4 gives
			// (0,4), (4,8) and (8,10). partial folds each chunk into its worker's local value, and
			// final receives each local value once.
			Parallel.ForEach(Partitioner.Create(fromInclusive, toExclusive, rangeSize), init, (range, state, func) => partial(range, func), final);
		}
	}
}
