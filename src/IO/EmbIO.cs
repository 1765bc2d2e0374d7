/*
 * Picks a reader or writer by the file name's ending, compared after lowercasing, and hands the
 * whole job to the matching format class. Read returns whatever design that class builds, and
 * Write passes the design on as given; the EXP, PCS and PES writers each make a copy before
 * flipping it, so the caller's design keeps its coordinates. An ending outside the seven listed
 * throws an exception that names the file.
 */
using System;
using System.IO;

using StitchEdit.Emb;

namespace StitchEdit.IO
{
    /// <summary>
    /// Miscellaneous tools for reading/ writing embroidery designs to different formats
    /// </summary>
    public static class EmbIO
    {
        public static EmbDesign Read(string fileName)
        { 
            // Only the name's ending decides the format; the PCS and PES readers then check the
            // file's leading bytes and throw if they don't match.
            if (fileName.ToLower().EndsWith(".dst"))
                return DSTDesign.Read(fileName);
            else if(fileName.ToLower().EndsWith(".exp"))
                return EXPDesign.Read(fileName);            
            else if(fileName.ToLower().EndsWith(".pcs"))
                return PCSDesign.Read(fileName);            
            else if (fileName.ToLower().EndsWith(".jef"))
                return JEFDesign.Read(fileName);
            else if (fileName.ToLower().EndsWith(".sew"))
                return SEWDesign.Read(fileName);
            else if (fileName.ToLower().EndsWith(".xxx"))
                return XXXDesign.Read(fileName);
            else if (fileName.ToLower().EndsWith(".pes"))
                return PESDesign.Read(fileName);
            else
                throw new Exception("Unable to open " + Path.GetFileName(fileName) + "\n" + 
                                    "Unknown file format!");
        }

        public static void Write(EmbDesign design, string fileName)
        {
            // The arguments come in the opposite order from the format classes, which take the
            // file name first.
            if (fileName.ToLower().EndsWith(".dst"))            
                DSTDesign.Write(fileName, design);            
            else if (fileName.ToLower().EndsWith(".exp"))
                EXPDesign.Write(fileName, design);
            else if (fileName.ToLower().EndsWith(".pcs"))
                PCSDesign.Write(fileName, design);            
            else if (fileName.ToLower().EndsWith(".jef"))
                JEFDesign.Write(fileName, design);
            else if (fileName.ToLower().EndsWith(".sew"))
                SEWDesign.Write(fileName, design);
            else if (fileName.ToLower().EndsWith(".xxx"))
                XXXDesign.Write(fileName, design);
            else if (fileName.ToLower().EndsWith(".pes"))
                PESDesign.Write(fileName, design);
            else
                throw new Exception("Unable to save " + Path.GetFileName(fileName) + "\n" + 
                                    "Unknown file format!");
        }        
    }
}
