/*
 * Picks the method with the smallest EstimatedSize for each FLAC subframe. A block whose samples
 * all match gets the constant method; otherwise the choice is among verbatim, the best fixed
 * predictor and the best LPC predictor. For stereo it picks the cheapest pairing of left, right,
 * side and average channels. Work goes through an executor from TaskRunnerFactory, picked by
 * policy.UseParallelExtensions. Each parallel call gets a job object whose fields carry inputs in
 * and results out; each task writes its own field or slot, and results are read after Invoke or
 * For returns.
 */
using System;
using System.Collections.Generic;
using FlacBox;

internal sealed partial class ParallelFlacEncoder : FlacMethodSelector
{
  private ParallelExecutor executor;
  private FlacEncodingPolicy policy;

  internal ParallelFlacEncoder(FlacEncodingPolicy policy)
  {
    this.policy = policy;
    executor = TaskRunnerFactory.CreateRunner(policy.UseParallelExtensions);
  }

  /// <summary>
  /// Needs at least one sample, since samples[0] is read first. The scan stops at the first sample
  /// that differs from samples[0]; reaching the end means a constant block.
  /// </summary>
  internal override FlacMethod ChooseMethod(int[] samples, int blockSize)
  {
    FixedAndLpcJob job = new FixedAndLpcJob();
    job.encoder = this;
    job.samples = samples;
    job.blockSize = blockSize;

    int i = 1;
    int first;
    for (first = job.samples[0]; i < job.samples.Length && job.samples[i] == first; i++)
    {
    }
    if (i == job.samples.Length)
    {
      return new FlacConstantMethod(job.blockSize);
    }

    // Verbatim is never null and comes first, so it wins ties. Fixed or LPC comes back null when
    // the policy gives no order range for it.
    FlacMethod verbatim = new FlacVerbatimMethod(job.samples.Length, job.blockSize);
    job.fixedMethod = null;
    job.lpcMethod = null;
    executor.Invoke(new Action[] { job.RunFixed, job.RunLpc });
    return FindSmallestMethod(new FlacMethod[] { verbatim, job.fixedMethod, job.lpcMethod });
  }

  /// <summary>
  /// Orders run from the policy minimum to the policy maximum, capped at samples.Length - 1. All
  /// lags 0..maxOrder are filled in parallel before any order is evaluated into job.methods, since
  /// every order reads them.
  /// </summary>
  private FlacMethod FindBestLpcMethod(int[] samples, int blockSize, FlacEncodingPolicy policy)
  {
    LpcJob job = new LpcJob();
    job.samples = samples;
    job.encoder = this;
    job.policy = policy;
    job.blockSize = blockSize;
    if (!job.policy.LpcOrder.HasValue)
    {
      return null;
    }

    int minOrder = job.policy.LpcOrder.Value.MinValue;
    int maxOrder = Math.Min(job.policy.LpcOrder.Value.MaxValue, job.samples.Length - 1);
    job.autocorrelation = new double[maxOrder + 1];
    executor.For(0, job.autocorrelation.Length, job.ComputeAutocorrelation);
    job.methods = new FlacMethod[maxOrder];
    executor.For(minOrder, maxOrder + 1, job.EvaluateOrder);
    return FindSmallestMethod(job.methods);
  }

  /// <summary>
  /// Signed width that holds every value, e.g. for {-3, 5}, ~min = 2 is below max, so
  /// GetBitLength(5) = 3 plus a sign bit gives 4 (range -8..7). The array must not be empty.
  /// </summary>
  private int GetRequiredBits(int[] values)
  {
    int min, max;
    min = max = values[0];
    for (int i = 1; i < values.Length; i++)
    {
      if (min > values[i])
      {
        min = values[i];
      }
      if (max < values[i])
      {
        max = values[i];
      }
    }
    return GetBitsForRange(min, max);
  }

  /// <summary>
  /// Scales by 2^shift and rounds, lowering shift until the values need fewer than 16 signed bits.
  /// Because maxLog starts at 0, coefficients all below 1 start at shift 14. E.g. largest |c| =
  /// 1.8: log2 ≈ 0.85 rounds up to 1, so shift is 13; 1.8·8192 rounds to 14746, which needs 15
  /// bits, so precision is 15.
  /// </summary>
  private void QuantizeCoefficients(double[] coefficients, out int[] quantized, out int precision, out int shift)
  {
    double maxLog = 0.0;
    for (int i = 0; i < coefficients.Length; i++)
    {
      double log = Math.Log(Math.Abs(coefficients[i]), 2.0);
      if (maxLog < log)
      {
        maxLog = log;
      }
    }

    shift = 14 - (int)Math.Ceiling(maxLog);
    quantized = new int[coefficients.Length];
    do
    {
      double scale = Math.Pow(2.0, shift);
      for (int i = 0; i < coefficients.Length; i++)
      {
        quantized[i] = (int)Math.Round(coefficients[i] * scale);
      }
      precision = GetRequiredBits(quantized);
      if (precision < 16)
      {
        break;
      }
      shift--;
    } while (precision >= 16);
  }

  /// <summary>
  /// Builds the normal equations with a symmetric Toeplitz matrix stored as 2·order - 1 values,
  /// r[0] in the middle and r[i] at offsets ±i; right holds r[1..order]. E.g. order 2 gives matrix
  /// [r1, r0, r1] and right [r1, r2]. order must be at least 1.
  /// </summary>
  private double[] CalculateLpcCoefficients(double[] autocorrelation, int order)
  {
    double[] right = new double[order];
    double[] matrix = new double[order * 2 - 1];
    for (int i = 0; i < order; i++)
    {
      right[i] = autocorrelation[i + 1];
    }
    matrix[order - 1] = autocorrelation[0];
    for (int i = 1; i < order; i++)
    {
      matrix[order + i - 1] = autocorrelation[i];
      matrix[order - i - 1] = autocorrelation[i];
    }
    return ToeplitzSolver.SolveToeplitz(order, matrix, right);
  }

  /// <summary>
  /// methods is indexed by order, so slots below minOrder stay null and are skipped.
  /// </summary>
  private FlacMethod FindBestFixedMethod(int[] samples, int blockSize, FlacEncodingPolicy policy)
  {
    FixedJob job = new FixedJob();
    job.samples = samples;
    job.encoder = this;
    job.policy = policy;
    job.blockSize = blockSize;
    if (!job.policy.FixedOrder.HasValue)
    {
      return null;
    }

    int minOrder = job.policy.FixedOrder.Value.MinValue;
    int maxOrder = Math.Min(job.samples.Length - 1, job.policy.FixedOrder.Value.MaxValue);
    job.methods = new FlacMethod[maxOrder + 1];
    executor.For(minOrder, maxOrder + 1, job.EvaluateOrder);
    return FindSmallestMethod(job.methods);
  }

  /// <summary>
  /// Starts from the first non-null entry and throws FlacException if there is none. A later entry
  /// replaces it only when strictly smaller, so ties keep the earlier one.
  /// </summary>
  private FlacMethod FindSmallestMethod(IList<FlacMethod> methods)
  {
    int best = 0;
    for (; best < methods.Count && methods[best] == null; best++)
    {
    }
    if (best == methods.Count)
    {
      throw new FlacException(ResourceStrings.GetString(-782241048));
    }
    for (int i = best + 1; i < methods.Count; i++)
    {
      if (methods[i] != null && methods[i].EstimatedSize < methods[best].EstimatedSize)
      {
        best = i;
      }
    }
    return methods[best];
  }

  /// <summary>
  /// For order &gt; 0 each residual is the sample minus filter.Apply of the sample before it. The
  /// first order entries stay 0 and are skipped in partition 0. Order 0 codes the samples
  /// themselves.
  /// </summary>
  private FlacResidualCoefficeints FindBestResidualCoefficients(int[] samples, int order, SampleFilter filter, FlacEncodingPolicy policy)
  {
    int[] residual;
    if (order > 0)
    {
      residual = new int[samples.Length];
      int previous = samples[order - 1];
      for (int i = order; i < residual.Length; i++)
      {
        int current = samples[i];
        residual[i] = current - filter.Apply(previous);
        previous = current;
      }
    }
    else
    {
      residual = samples;
    }

    int minRiceOrder = policy.RicePartionOrder.MinValue;
    int maxRiceOrder = policy.RicePartionOrder.MaxValue;
    List<FlacResidualCoefficeints> candidates = new List<FlacResidualCoefficeints>();
    // Per Rice order the partition count doubles and the size halves. If Length is not a multiple
    // of 2^minRiceOrder, only one partition is tried. The loop stops when a partition holds no
    // more than order samples or after an odd size, e.g. 1152 samples end at Rice order 7 with 9
    // per partition.
    int partitionSize = samples.Length >> minRiceOrder;
    if (partitionSize << minRiceOrder != samples.Length)
    {
      minRiceOrder = maxRiceOrder = 0;
      partitionSize = samples.Length;
    }

    for (int riceOrder = minRiceOrder; riceOrder <= maxRiceOrder; riceOrder++)
    {
      if (partitionSize <= order)
      {
        break;
      }

      int partitionCount = 1 << riceOrder;
      int[] parameters = new int[partitionCount];
      int totalSize = 0;
      for (int i = 0; i < partitionCount; i++)
      {
        int skip = i == 0 ? order : 0;
        int size, parameter;
        EstimateRiceParameter(residual, partitionSize * i + skip, partitionSize - skip, out size, out parameter);
        totalSize += size;
        parameters[i] = parameter;
      }

      bool isExtended = false;
      for (int i = 0; i < parameters.Length && !isExtended; i++)
      {
        isExtended = parameters[i] >= 15;
      }

      FlacResidualCoefficeints coefficients = new FlacResidualCoefficeints();
      // 4 header bits, plus data, plus a parameter field per partition: 5 bits if any parameter is
      // 15 or more, else 4.
      coefficients.EstimatedSize = 4 + totalSize + partitionCount * (isExtended ? 5 : 4);
      coefficients.IsExtended = isExtended;
      coefficients.RiceParameters = parameters;
      coefficients.Order = riceOrder;
      candidates.Add(coefficients);

      if ((partitionSize & 1) != 0)
      {
        break;
      }
      partitionSize >>= 1;
    }

    int best = 0;
    for (int i = 1; i < candidates.Count; i++)
    {
      if (candidates[best].EstimatedSize > candidates[i].EstimatedSize)
      {
        best = i;
      }
    }
    return candidates[best];
  }

  /// <summary>
  /// Width comes from the whole residual array; escape costs that width per sample plus 5 bits and
  /// returns ~bits. Each sign-folded value v costs k + 1 + (v &gt;&gt; k) bits at parameter k, e.g.
  /// -3 folds to 5 and costs 6, 4 and 4 bits for k = 0, 1 and 2. The lowest k wins ties.
  /// </summary>
  private void EstimateRiceParameter(int[] residual, int start, int count, out int size, out int parameter)
  {
    int bits = GetRequiredBits(residual);
    int escapeSize = bits * count + 5;
    if (bits < 2)
    {
      size = escapeSize;
      parameter = ~bits;
      return;
    }

    int maxParameter = bits - 2;
    int[] sizes = new int[maxParameter + 1];
    for (int k = 0; k <= maxParameter; k++)
    {
      sizes[k] = (k + 1) * count;
    }
    for (int i = 0; i < count; i++)
    {
      int value = residual[start + i];
      if (value < 0)
      {
        sizes[0]++;
        value = ~value;
      }
      sizes[0] += value << 1;
      for (int k = 1; k <= maxParameter; k++)
      {
        sizes[k] += value;
        value >>= 1;
      }
    }

    int best = 0;
    for (int k = 1; k <= maxParameter; k++)
    {
      if (sizes[best] > sizes[k])
      {
        best = k;
      }
    }
    if (sizes[best] <= escapeSize)
    {
      size = sizes[best];
      parameter = best;
      return;
    }
    size = escapeSize;
    parameter = ~bits;
  }

  /// <summary>
  /// If min &lt; 0 and max &lt; ~min (that is, -min - 1), the negative end sets the width, e.g. min
  /// -9, max 3: GetBitLength(8) = 4 plus a sign bit gives 5 (range -16..15).
  /// </summary>
  private int GetBitsForRange(int min, int max)
  {
    if (min >= 0 || max >= ~min)
    {
      return GetBitLength((uint)max) + 1;
    }
    return GetBitLength((uint)~min) + 1;
  }

  /// <summary>
  /// Counts significant bits, giving 0 for 0. Whole bytes are skipped first, then the mask climbs
  /// one bit at a time, e.g. 300 skips one byte, 256 ≤ 300 adds a bit, and 512 stops it at 9.
  /// </summary>
  private int GetBitLength(uint value)
  {
    int bits = 0;
    uint mask = 1u;
    if (value >= 256u)
    {
      bits += 8;
      if (value >= 65536u)
      {
        bits += 8;
        if (value >= 16777216u)
        {
          bits += 8;
        }
      }
      mask <<= bits;
    }
    while (mask <= value)
    {
      mask <<= 1;
      bits++;
    }
    return bits;
  }

  /// <summary>
  /// Each channel writes its own index of Results, so the output follows the order of channels.
  /// </summary>
  internal override FlacMethodAndDataPair[] GetMethodPairs(int[][] channels, int blockSize)
  {
    PerChannelJob job = new PerChannelJob();
    job.encoder = this;
    job.channels = channels;
    job.blockSize = blockSize;
    job.Results = new FlacMethodAndDataPair[job.channels.Length];
    executor.For(0, job.channels.Length, job.Run);
    return job.Results;
  }

  /// <summary>
  /// Unless the policy is AsIs, left, right, side and average are encoded in parallel, with side
  /// passed blockSize + 1. Average exists only under TrySidesAndAverage; otherwise midSideSize is
  /// int.MaxValue and mid-side is never chosen.
  /// </summary>
  internal override SoundChannelAssignmentType AssignChannels(int[] left, int[] right, int blockSize, out FlacMethodAndDataPair[] methods)
  {
    StereoJob job = new StereoJob();
    job.encoder = this;
    job.left = left;
    job.blockSize = blockSize;
    job.right = right;
    if (policy.StereoEncoding == StereoEncodingPolicy.AsIs)
    {
      methods = GetMethodPairs(new int[][] { job.left, job.right }, job.blockSize);
      return SoundChannelAssignmentType.LeftRight;
    }

    job.sampleCount = job.left.Length;
    job.side = null;
    job.average = null;
    job.leftMethod = null;
    job.rightMethod = null;
    job.sideMethod = null;
    job.averageMethod = null;
    executor.Invoke(new Action[] { job.ComputeLeft, job.ComputeRight, job.ComputeSide, job.ComputeAverage });

    SoundChannelAssignmentType assignment;
    int leftRightSize = job.leftMethod.EstimatedSize + job.rightMethod.EstimatedSize;
    int leftSideSize = job.leftMethod.EstimatedSize + job.sideMethod.EstimatedSize;
    int rightSideSize = job.sideMethod.EstimatedSize + job.rightMethod.EstimatedSize;
    int midSideSize = job.average == null ? int.MaxValue : job.averageMethod.EstimatedSize + job.sideMethod.EstimatedSize;

    // Ties between the two groups go to right-side or mid-side; ties within a group go to
    // left-right and right-side. E.g. left 100, right 100, side 60, average 90: 200 and 160
    // against 160 and 150 picks mid-side.
    if (Math.Min(leftRightSize, leftSideSize) < Math.Min(rightSideSize, midSideSize))
    {
      if (leftRightSize <= leftSideSize)
      {
        assignment = SoundChannelAssignmentType.LeftRight;
        methods = new FlacMethodAndDataPair[] {
          new FlacMethodAndDataPair(job.leftMethod, job.blockSize, job.left),
          new FlacMethodAndDataPair(job.rightMethod, job.blockSize, job.right) };
      }
      else
      {
        assignment = SoundChannelAssignmentType.LeftSide;
        methods = new FlacMethodAndDataPair[] {
          new FlacMethodAndDataPair(job.leftMethod, job.blockSize, job.left),
          new FlacMethodAndDataPair(job.sideMethod, job.blockSize + 1, job.side) };
      }
    }
    else if (rightSideSize <= midSideSize)
    {
      assignment = SoundChannelAssignmentType.RightSide;
      methods = new FlacMethodAndDataPair[] {
        new FlacMethodAndDataPair(job.sideMethod, job.blockSize + 1, job.side),
        new FlacMethodAndDataPair(job.rightMethod, job.blockSize, job.right) };
    }
    else
    {
      assignment = SoundChannelAssignmentType.MidSide;
      methods = new FlacMethodAndDataPair[] {
        new FlacMethodAndDataPair(job.averageMethod, job.blockSize, job.average),
        new FlacMethodAndDataPair(job.sideMethod, job.blockSize + 1, job.side) };
    }
    return assignment;
  }

  private sealed class PerChannelJob
  {
    public FlacMethodAndDataPair[] Results;
    public ParallelFlacEncoder encoder;
    public int[][] channels;
    public int blockSize;

    internal void Run(int index)
    {
      Results[index] = new FlacMethodAndDataPair(encoder.ChooseMethod(channels[index], blockSize), blockSize, channels[index]);
    }
  }

  private sealed partial class FixedJob
  {
    public int[] samples;
    public ParallelFlacEncoder encoder;
    public FlacEncodingPolicy policy;
    public int blockSize;
    public FlacMethod[] methods;
  }

  private sealed partial class LpcJob
  {
    public int[] samples;
    public double[] autocorrelation;
    public ParallelFlacEncoder encoder;
    public FlacEncodingPolicy policy;
    public int blockSize;
    public FlacMethod[] methods;

    /// <summary>
    /// Circular: the products wrap across the end of the block, e.g. 4 samples at lag 1 give s0·s3
    /// + s1·s0 + s2·s1 + s3·s2.
    /// </summary>
    internal void ComputeAutocorrelation(int lag)
    {
      double sum = 0.0;
      int i = 0;
      int j = samples.Length - lag;
      while (i < lag)
      {
        sum += (double)samples[i] * (double)samples[j];
        i++;
        j++;
      }
      int k = lag;
      int m = 0;
      while (k < samples.Length)
      {
        sum += (double)samples[k] * (double)samples[m];
        k++;
        m++;
      }
      autocorrelation[lag] = sum;
    }
  }

  private sealed class StereoJob
  {
    public FlacMethod leftMethod;
    public ParallelFlacEncoder encoder;
    public int[] left;
    public int blockSize;
    public FlacMethod rightMethod;
    public int[] right;
    public int[] side;
    public int sampleCount;
    public FlacMethod sideMethod;
    public int[] average;
    public FlacMethod averageMethod;

    internal void ComputeLeft()
    {
      leftMethod = encoder.ChooseMethod(left, blockSize);
    }

    internal void ComputeRight()
    {
      rightMethod = encoder.ChooseMethod(right, blockSize);
    }

    internal void ComputeSide()
    {
      side = new int[sampleCount];
      for (int i = 0; i < sampleCount; i++)
      {
        side[i] = left[i] - right[i];
      }
      sideMethod = encoder.ChooseMethod(side, blockSize + 1);
    }

    internal void ComputeAverage()
    {
      if (encoder.policy.StereoEncoding == StereoEncodingPolicy.TrySidesAndAverage)
      {
        average = new int[sampleCount];
        for (int i = 0; i < sampleCount; i++)
        {
          average[i] = (left[i] + right[i]) >> 1;
        }
        averageMethod = encoder.ChooseMethod(average, blockSize);
      }
    }
  }

  private sealed class FixedAndLpcJob
  {
    public FlacMethod fixedMethod;
    public ParallelFlacEncoder encoder;
    public int[] samples;
    public int blockSize;
    public FlacMethod lpcMethod;

    internal void RunFixed()
    {
      fixedMethod = encoder.FindBestFixedMethod(samples, blockSize, encoder.policy);
    }

    internal void RunLpc()
    {
      lpcMethod = encoder.FindBestLpcMethod(samples, blockSize, encoder.policy);
    }
  }
}
