/*
 * Static helpers that change an EmbDesign's stitches in place: unit conversion, flips, rotations,
 * scaling, stitch clean-up and jump handling. The geometric edits and removals end in
 * FixStitchCoords, which shifts the whole design so its minimum X and Y become 0. Scale,
 * SplitStitches, SetAsJumps and the jump conversions leave coordinates unshifted. Stitches are
 * reached either block by block or by a flat index across the design through GetStitchAt,
 * InsertStitchAt and RemoveStitchAt.
 */
using System;

namespace StitchEdit.Emb
{
    public static class EmbUtil
    {
        /// <summary>
        /// Divides by 10 and then by 25.4, and rounds to two places: 635 becomes 63.5 and then 2.5.
        /// </summary>
        public static double ToInches(double length)
        {
            double r = ((double)length / 10) / 25.4;
            return Math.Round(r, 2);
        }

        /// <summary>
        /// Divides by 100 and rounds to two places: 250 becomes 2.5.
        /// </summary>
        public static double ToCentimeters(double length)
        {
            double r = (double)length / 100;
            return Math.Round(r, 2);
        }

        /// <summary>
        /// Euclidean distance; the parameters are reused as the deltas, so (0, 0) to (3, 4) gives
        /// 5.
        /// </summary>
        public static double Distance(double x1, double y1, double x2, double y2)
        {
            x1 -= x2;
            y1 -= y2;
            return Math.Sqrt(x1 * x1 + y1 * y1);
        }

        /// <summary>
        /// 90 gives pi / 2; Rotate expects its angle in radians.
        /// </summary>
        public static double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }

        /// <summary>
        /// The minimums are read once before the loop, so every stitch moves by the same amount.
        /// With a minimum X of -30, a stitch at -30 moves to 0 and one at 10 moves to 40.
        /// </summary>
        public static void FixStitchCoords(EmbDesign d)
        {
            int minX = d.MinX;
            int minY = d.MinY;

            foreach (Block b in d.Blocks)
            {
                foreach (Stitch s in b.Stitches)
                {
                    s.X -= minX;
                    s.Y -= minY;
                }
            }
        }

        public static void RemoveBlock(EmbDesign d, int index)
        {
            d.Blocks.RemoveAt(index);
            // The removed block may have held the extreme point, so the design is shifted again.
            FixStitchCoords(d);
        }

        /// <summary>
        /// Negating Y and then shifting reverses the order: Y values spanning 0 to 100 become -100
        /// to 0, then 0 to 100 again, mirrored.
        /// </summary>
        public static void FlipVert(EmbDesign d)
        {
            foreach (Block b in d.Blocks)
            {
                foreach (Stitch s in b.Stitches)
                {
                    s.Y *= -1;
                }
            }

            FixStitchCoords(d);
        }

        public static void FlipHoriz(EmbDesign d)
        {
            foreach (Block b in d.Blocks)
            {
                foreach (Stitch s in b.Stitches)
                {
                    s.X *= -1;
                }
            }

            FixStitchCoords(d);
        }

        /// <summary>
        /// Maps (x, y) to (-y, x): (10, 0) goes to (0, 10) and (0, 10) goes to (-10, 0).
        /// </summary>
        public static void RotateRight90(EmbDesign d)
        {
            int t;
            foreach (Block b in d.Blocks)
            {
                foreach (Stitch s in b.Stitches)
                {
                    t = s.Y;
                    s.Y = s.X;
                    s.X = t * -1;
                }
            }

            FixStitchCoords(d);
        }

        /// <summary>
        /// Maps (x, y) to (y, -x), which undoes RotateRight90.
        /// </summary>
        public static void RotateLeft90(EmbDesign d)
        {
            int t;
            foreach (Block b in d.Blocks)
            {
                foreach (Stitch s in b.Stitches)
                {
                    t = s.X;
                    s.X = s.Y;
                    s.Y = t * -1;
                }
            }

            FixStitchCoords(d);
        }

        /// <summary>
        /// Applies the standard rotation matrix with the angle in radians, rounding each result to
        /// a whole unit. With pi / 2, (10, 0) goes to (0, 10), the same as RotateRight90. Rounding
        /// happens on every call, so repeated small rotations can drift.
        /// </summary>
        public static void Rotate(EmbDesign d, double angle)
        {
            int x, y;
            double newX, newY;
            foreach (Block b in d.Blocks)
            {
                foreach (Stitch s in b.Stitches)
                {
                    x = s.X;
                    y = s.Y;
                    newX = (double)x * Math.Cos(angle) - (double)y * Math.Sin(angle);
                    newY = (double)x * Math.Sin(angle) + (double)y * Math.Cos(angle);
                    s.X = (int)Math.Round(newX);
                    s.Y = (int)Math.Round(newY);
                }
            }

            FixStitchCoords(d);
        }

        /// <summary>
        /// No shift follows; with positive factors a minimum of 0 stays 0, since 0 times the factor
        /// is still 0.
        /// </summary>
        public static void Scale(EmbDesign d, double scaleX, double scaleY)
        {
            int x, y;
            double newX, newY;
            foreach (Block b in d.Blocks)
            {
                foreach (Stitch s in b.Stitches)
                {
                    x = s.X;
                    y = s.Y;
                    newX = (double)x * scaleX;
                    newY = (double)y * scaleY;
                    s.X = (int)Math.Round(newX);
                    s.Y = (int)Math.Round(newY);
                }
            }
        }

        /// <summary>
        /// Each stitch is measured against the last stitch kept, not against its original
        /// neighbour, and the first stitch is always kept. With limit 5 and X values 0, 3, 6, the 3
        /// is removed and the 6 stays, because it is 6 away from 0. After a removal, i-- retests
        /// the stitch that moved into slot i.
        /// </summary>
        public static void RemoveStitches(EmbDesign d, double limit)
        {
            Stitch s1 = d.GetStitchAt(0);
            Stitch s2;
            double dist;

            for (int i = 1; i < d.StitchCount; i++)
            {
                s2 = d.GetStitchAt(i);
                dist = Distance(s1.X, s1.Y, s2.X, s2.Y);

                if (dist < limit)
                {
                    d.RemoveStitchAt(i);
                    i--;
                }
                else
                {
                    s1 = s2;
                }
            }

            EmbUtil.FixStitchCoords(d);
        }

        /// <summary>
        /// In each run of consecutive jumps only the last stays, since a jump only moves the
        /// needle and the run ends where sewing resumes.
        /// </summary>
        public static void RemoveExtraJumps(EmbDesign d)
        {
            // Walks backwards so a removal never shifts a stitch still to be tested.
            for (int i = d.StitchCount - 2; i >= 0; i--)
            {
                // For J1 J2 J3 N: J2 goes first because J3 follows it, then J1 goes because J3 now
                // follows it, leaving J3 N.
                if (d.GetStitchAt(i).Jump && d.GetStitchAt(i + 1).Jump)
                {
                    d.RemoveStitchAt(i);
                }
            }

            FixStitchCoords(d);
        }

        /// <summary>
        /// A step longer than length on either axis gets count = longer delta / length new
        /// stitches, which take next's Jump flag. The step is the exact quotient, so no part is
        /// longer than length: from (0, 0) to (25, 0) with length 10, count is 2, addX is 25 / 3 =
        /// 8.33, and the new stitches go in at 8 and 16.
        /// </summary>
        public static void SplitStitches(EmbDesign d, int length)
        {
            Stitch prev, next;
            int diffX = 0;
            int diffY = 0;
            int count = 1;

            for (int i = 1; i < d.StitchCount; i++)
            {
                prev = d.GetStitchAt(i - 1);
                next = d.GetStitchAt(i);
                diffX = Math.Abs(prev.X - next.X);
                diffY = Math.Abs(prev.Y - next.Y);

                if (diffX > length || diffY > length)
                {
                    if (diffX > diffY)
                    {
                        // Integer division on the longer axis; the guard above makes count at
                        // least 1.
                        count = diffX / length;
                    }
                    else
                    {
                        count = diffY / length;
                    }

                    double addX = (double)(next.X - prev.X) / (count + 1);
                    double addY = (double)(next.Y - prev.Y) / (count + 1);
                    int newX;
                    int newY;

                    for (int j = count; j > 0; j--)
                    {
                        // The cast truncates toward zero, so the new points can fall a fraction
                        // short of the exact split.
                        newX = prev.X + (int)(addX * j);
                        newY = prev.Y + (int)(addY * j);
                        // Inserting at i from the highest j down puts the new stitches in
                        // ascending order: j = 2 goes in first, then j = 1 pushes it to i + 1.
                        d.InsertStitchAt(i, new Stitch(newX, newY, next.Jump));
                    }

                    // Skips past the inserted stitches, so the next pass compares the last new
                    // stitch with next. The new points lie between existing ones, so no shift is
                    // needed.
                    i += count;
                }
            }
        }

        /// <summary>
        /// Uses straight-line distance, unlike SplitStitches, which tests each axis separately. It
        /// only ever sets Jump and never clears it.
        /// </summary>
        public static void SetAsJumps(int length, EmbDesign d)
        {
            for (int i = 1; i < d.StitchCount; i++)
            {
                Stitch prev = d.GetStitchAt(i - 1);
                Stitch next = d.GetStitchAt(i);
                double dist = EmbUtil.Distance(prev.X, prev.Y, next.X, next.Y);

                if (dist > length)
                {
                    next.Jump = true;
                }
            }
        }

        /// <summary>
        /// The flag lives outside both loops, so a run of jumps ending a block marks the first
        /// normal stitch of the next block. J J N N becomes J J J N.
        /// </summary>
        public static void ConvertToSingleJumps(EmbDesign d)
        {
            bool changeCheck = false;
            foreach (Block b in d.Blocks)
            {
                foreach (Stitch s in b.Stitches)
                {
                    if (s.Jump)
                    {
                        changeCheck = true;
                    }
                    else if (changeCheck)
                    {
                        s.Jump = true;
                        changeCheck = false;
                    }
                }
            }
        }

        /// <summary>
        /// A run of several jumps has its last jump turned back into a normal stitch: J J N becomes
        /// J N N. A single jump gets a second jump inserted at the integer midpoint before the
        /// following stitch: N(0,0) J(10,0) N(20,10) becomes N J J(15,5) N. After that insert, the
        /// loop moves on to the following stitch, which sees a count of 0. A run at the very end of
        /// the design is left unchanged.
        /// </summary>
        public static void ConvertToDoubleJumps(EmbDesign d)
        {
            int consecutiveJumps = 0;
            for (int i = 0; i < d.StitchCount; i++)
            {
                Stitch current = d.GetStitchAt(i);
                if (current.Jump)
                {
                    consecutiveJumps++;
                }
                else if (consecutiveJumps > 1)
                {
                    d.GetStitchAt(i - 1).Jump = false;
                    consecutiveJumps = 0;
                }
                else if (consecutiveJumps == 1)
                {
                    Stitch s = new Stitch(0, 0, true);
                    Stitch prev = d.GetStitchAt(i - 1);
                    s.X = (prev.X + current.X) / 2;
                    s.Y = (prev.Y + current.Y) / 2;
                    d.InsertStitchAt(i, s);
                    consecutiveJumps = 0;
                }
            }
        }
    }
}
