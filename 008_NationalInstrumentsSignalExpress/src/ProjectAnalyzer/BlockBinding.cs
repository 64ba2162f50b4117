using System;
using System.Collections.Generic;

namespace NationalInstruments.SignalExpress.Plugins.ProjectAnalyzer
{
    /// <summary>
    /// This is a class that is used to bind a rule to all applicable
    /// block datas in the flow.  
    /// </summary>
    class BlockBinding
    {
        /// <summary>
        /// Starts at index 0, so CurrentBlock is the first potential block before MoveNext is
        /// called.
        /// </summary>
        public BlockBinding( BlockRule rule )
        {
            m_Rule = rule;
            m_CurrentIndex = 0;
        }

        BlockRule m_Rule = null;
        /// <summary>
        /// Rule that is bound to a block.
        /// </summary>
        public BlockRule Rule
        {
            get { return m_Rule; }
        }

        List<BlockData> m_PotentialBlocks = new List<BlockData>();
        /// <summary>
        /// List of all potential blocks that this rule applied to
        /// after traversal of the tree.
        /// </summary>
        public List<BlockData> PotentialBlocks
        {
            get { return m_PotentialBlocks; }
        }


        /// <summary>
        /// Current block data in the list.
        /// </summary>
        public BlockData CurrentBlock
        {
            get
            {
                // Returns null once the index passes the end or when no blocks were collected.
                if ( m_CurrentIndex < this.PotentialBlocks.Count )
                {
                    return this.PotentialBlocks[m_CurrentIndex];
                }
                return null;
            }
        }
        /// <summary>
        /// Moves to next block data.
        /// </summary>
        /// <returns>True if a valid move.</returns>
        public bool MoveNext()
        {
            // The index grows on every call, even past the end, so the result stays false and
            // CurrentBlock stays null until Reset.
            if ( ( ++m_CurrentIndex ) < this.PotentialBlocks.Count )
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Resets the index.
        /// </summary>
        public void Reset()
        {
            // Reset returns to the first block; the collected list itself is kept.
            m_CurrentIndex = 0;
        }

        int m_CurrentIndex;
    }

}
