// Stand-in for the host library SPT.Olga.PipeDiscretization (see README): splits pipes into equal sections within a total limit.
using System;

namespace SPT.Olga.PipeDiscretization
{
    public static class PipeDiscretization
    {
        const double Tolerance = 1e-9;

        /// <summary>
        /// Fills each pipe's SectionLengths with equal sections: at least its minimum number and none
        /// longer than its maximum length. If the total exceeds maxSections, the counts are scaled down
        /// proportionally, but never below each pipe's minimum.
        /// </summary>
        public static void Discretize(vector<PipeDef> pipes, int maxSections)
        {
            var counts = new int[pipes.Count];
            var minimums = new int[pipes.Count];
            long total = 0;
            long totalMinimum = 0;
            for (int i = 0; i < pipes.Count; i++)
            {
                minimums[i] = Math.Max(1, pipes[i].MinNumberOfSections);
                counts[i] = RequiredSections(pipes[i]);
                total += counts[i];
                totalMinimum += minimums[i];
            }

            if (maxSections > 0 && total > maxSections)
            {
                // Only the sections above each pipe's minimum are scaled, so the minimums always stay.
                double factor = Math.Max(0.0, (double)(maxSections - totalMinimum) / (total - totalMinimum));
                for (int i = 0; i < pipes.Count; i++)
                    counts[i] = minimums[i] + (int)Math.Floor((counts[i] - minimums[i]) * factor);
            }

            for (int i = 0; i < pipes.Count; i++)
            {
                var pipe = pipes[i];
                pipe.SectionLengths.Clear();
                if (pipe.Length <= 0)
                    continue;
                double sectionLength = pipe.Length / counts[i];
                for (int s = 0; s < counts[i]; s++)
                    pipe.SectionLengths.Add(sectionLength);
            }
        }

        static int RequiredSections(PipeDef pipe)
        {
            int byLength = 1;
            if (pipe.MaxSectionLength > 0 && pipe.Length > 0)
                byLength = (int)Math.Ceiling(pipe.Length / pipe.MaxSectionLength - Tolerance);
            return Math.Max(Math.Max(1, pipe.MinNumberOfSections), byLength);
        }
    }
}
