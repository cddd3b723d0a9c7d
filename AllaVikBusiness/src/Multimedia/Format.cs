/*
 * Holds the fixed lists of output formats and picture sizes offered for conversion, each a shared
 * static instance built once. Format pairs an id and a display name with an extension and the
 * ffmpeg video and audio encoder names. Resolution pairs a display name with the ffmpeg options
 * that set the size. GetById finds a format by its id rather than its position, so ids need not
 * follow list order. ToString returns the name, so lists and combo boxes show it.
 */
using System.Collections.Generic;

namespace AllaVik.Business.Multimedia
{
    public delegate void ConversionProgressDelegate(int progress, string fileName, Converter converter);

    public delegate void SetProgressDelegate(int progress, int lineIndex);

    /// <summary>
    /// A target format: its file extension and the ffmpeg encoders that make it.
    /// </summary>
    public class Format
    {
        public Format(int id, string name, string extension, string codec, string audioCodec)
        {
            Id = id;
            Name = name;
            Extension = extension;
            Codec = codec;
            AudioCodec = audioCodec;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public string Extension { get; private set; }
        public string Codec { get; private set; }
        public string AudioCodec { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A picture size as ffmpeg options; an empty CommandText keeps the source's size.
    /// </summary>
    public class Resolution
    {
        public Resolution(string name, string commandText)
        {
            Name = name;
            CommandText = commandText;
        }

        public string Name { get; private set; }
        /// <summary>
        /// Settable, unlike Name, so the options can be replaced after construction.
        /// </summary>
        public string CommandText { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// The shared instances are plain lists, so adding or removing items changes them for every
    /// caller.
    /// </summary>
    public class FormatCollection : List<Format>
    {
        /// <summary>
        /// Ids 1, 2 and 6 are what GetById callers look up. The MP3 entry has an empty video codec.
        /// </summary>
        private static readonly FormatCollection instance = new FormatCollection
        {
            new Format(1, "AVI", ".avi", "mpeg4", "libmp3lame"),
            new Format(2, "MP4", ".mp4", "libx264", "aac"),
            new Format(6, "MP3", ".mp3", "", "libmp3lame")
        };

        public static FormatCollection Instance
        {
            get { return instance; }
        }

        public Format GetById(int id)
        {
            // Returns null when no format has that id, as List.Find does for a reference type.
            return Find(delegate(Format format) { return format.Id == id; });
        }
    }

    public class ResolutionCollection : List<Resolution>
    {
        private static readonly ResolutionCollection instance = new ResolutionCollection
        {
            new Resolution("Original size", ""),
            new Resolution("640x480", "-s 640x480"),
            new Resolution("320x240", "-s 320x240")
        };

        // The sizes that the 3gp format allows.
        private static readonly ResolutionCollection instance3gp = new ResolutionCollection
        {
            new Resolution("176x144", "-s 176x144"),
            new Resolution("128x96", "-s 128x96"),
            new Resolution("352x288", "-s 352x288")
        };

        public static ResolutionCollection Instance
        {
            get { return instance; }
        }

        public static ResolutionCollection Instance3gp
        {
            get { return instance3gp; }
        }
    }
}
