using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BaseTypes;

namespace ProgDvbEngine
{
    public class SubChannelUrl
    {
        public ushort m_ID;
        public string m_Caption;
        public string m_Url;
        public bool m_IsSupportedForPlayback;
        public bool m_IsRecordPossible;
        public bool m_IsDownloadPossible;
        public bool m_Is3D;
        public bool m_IsRadio;
        public int m_BitrateBPS;
        public int m_VideoWidth;
        public int m_VideoHeight;
        public BaseTypes.EBandwidthAlias m_BandwidthAlias;
        public string m_TransportFormat;
        public string m_RecordExt;

        /// <summary>
        /// Nesting depth read by MakeTree; a larger value is a child of the nearest earlier item
        /// with a smaller one.
        /// </summary>
        public int m_Level;
        public ESubChannelUrlLinkType m_LinkType;

        public List<SubChannelUrl> m_Childs;
        public SubChannelUrl m_Owner;

        public int m_GuiTag;
        public BaseTypes.AdditionLink m_AdditionLink;
    }
    public class SubChannelsUrlCollection
    {
        public List<SubChannelUrl> m_SubChannels;
        public SubChannelUrl m_Current;
        public string m_M3uUrl;

        /// <summary>
        /// True if the tree has more than one selectable item. The top level is checked first, then
        /// a single-item chain is followed down. Throws if m_SubChannels is null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsMoreOneItemPressent()
        {
            if (m_SubChannels.Count > 1)
                return true;
            if (m_SubChannels.Count == 0)
                return false;
            return IsMoreOneItemPressent(m_SubChannels[0]);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool IsMoreOneItemPressent(SubChannelUrl c)
        {
            // Walks only while each node has exactly one child; the first fork returns true, and a
            // leaf or empty child list returns false.
            while (c.m_Childs != null)
            {
                if (c.m_Childs.Count == 0)
                    break;
                if (c.m_Childs.Count > 1)
                    return true;
                c = c.m_Childs[0];
            }
            return false;
        }


        /// <summary>
        /// Turns a flat, level-ordered list into a tree in place. Following items with a deeper
        /// level move under the current node, and recursion repeats this inside each child list.
        /// For levels 0,1,2,1,0 the result is two roots: the first has children at levels 1 and 1,
        /// and the first of those holds the level-2 item.
        /// </summary>
        private static void MakeTree(List<SubChannelUrl> nodes)
        {
            // тут ветвистое поддерево разбиваем на вектор дочерних элементов
            for (int i = 0; i < nodes.Count - 1; )
            {
                int l = nodes[i].m_Level;

                if (l < nodes[i+1].m_Level)
                {
                    nodes[i].m_Childs = new List<SubChannelUrl>();
                    int j = i + 1;
                    if (i + 1 < nodes.Count)
                    {
                        // j never advances, because RemoveAt shifts the next item into slot j.
                        while (nodes[j].m_Level > l)
                        {
                            // если оказался на верхнем уровне, то можно считать что ветка кончилась
                            nodes[i].m_Childs.Add(nodes[j]);
                            nodes[j].m_Owner = nodes[i]; // и сразу путь к родительскому элементу

                            // этот элемент удалим из общего списка, т.к. он закинут в виде дочернего в другой список
                            nodes.RemoveAt(j);

                            // количество элементов было уменьшено
                            if (j >= nodes.Count)
                                break;
                        }
                    }


                    // теперь и для него сделаем поддерево
                    MakeTree(nodes[i].m_Childs); // childs.size()!=0
                }

                ++i;
            }

        }

        /// <summary>
        /// The engine reports a graph's sub-channels as a flat, level-ordered list; the caller gets
        /// them as a tree through Engine.OnUpdateSubChannelsUrls.
        /// </summary>
        internal static void FromEngine(int graph, List<SubChannelUrl> list)
        {
            var res = new SubChannelsUrlCollection();
            res.m_SubChannels = list;
            MakeTree(res.m_SubChannels);
            if (Engine.OnUpdateSubChannelsUrls != null)
                Engine.OnUpdateSubChannelsUrls(new CGraph(graph), res);
        }

        public SubChannelsUrlCollection()
        {
            m_Current = null;
            m_SubChannels = new List<SubChannelUrl>();
        }
    }
}
