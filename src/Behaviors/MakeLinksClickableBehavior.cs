/*
 * Renders a MessageData's text into the attached TextBlock as plain Runs interleaved with
 * Hyperlinks, one for each link range. The inlines are built on attach and rebuilt whenever
 * Message changes, and the TextBlock is cleared first each time. Each hyperlink passes its URL to
 * ClickCommand and is underlined only while the mouse is over it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interactivity;
using ObsaDex.Utilities;

namespace InProductNotifications.Behaviors
{
    /// <summary>
    /// Makes hyperlinks within the associated textblock clickable
    /// </summary>
    public class MakeLinksClickableBehavior : Behavior<TextBlock>
    {
        /// <summary>
        /// The default is an empty MessageData; OnMessageChanged rebuilds the inlines on each
        /// change, but only once the behavior is attached.
        /// </summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(MessageData), typeof(MakeLinksClickableBehavior),
                                        new PropertyMetadata(new MessageData(), OnMessageChanged));

        public static readonly DependencyProperty ClickCommandProperty =
            DependencyProperty.Register("ClickCommand", typeof(ICommand), typeof(MakeLinksClickableBehavior));

        public static readonly DependencyProperty LinkColorProperty =
            DependencyProperty.Register("LinkColor", typeof(Brush), typeof(MakeLinksClickableBehavior), new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// Covers a Message set before attaching, since OnMessageChanged does no work while
        /// AssociatedObject is null.
        /// </summary>
        protected override void OnAttached()
        {
            var textBlock = AssociatedObject;
            if (textBlock != null)
                ConstructInlines(this, textBlock.Inlines, Message, LinkColor);
        }

        #region textalizer properties
        public MessageData Message
        {
            get { return (MessageData)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public ICommand ClickCommand
        {
            get { return (ICommand)GetValue(ClickCommandProperty); }
            set { SetValue(ClickCommandProperty, value); }
        }

        public Brush LinkColor
        {
            get { return (Brush)GetValue(LinkColorProperty); }
            set { SetValue(LinkColorProperty, value); }
        }
        #endregion

        private static void OnMessageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = d as MakeLinksClickableBehavior;
            if (behavior != null)
            {
                var textBlock = behavior.AssociatedObject;
                if (textBlock != null)
                {
                    var message = e.NewValue as MessageData;
                    ConstructInlines(behavior, textBlock.Inlines, message, behavior.LinkColor);
                }
            }
        }

        /// <summary>
        /// Buffers characters one at a time and flushes when the next index begins or ends a link:
        /// a link starting at i+1 flushes the buffer as a plain Run, and a link covering i that
        /// stops at i+1 becomes a Hyperlink, so StopIndex is exclusive. For "see here now" with a
        /// link 4..8, i=3 emits "see ", i=7 emits the hyperlink and " now" is flushed after the
        /// loop.
        /// </summary>
        private static void ConstructInlines(MakeLinksClickableBehavior behavior, InlineCollection inlineCollection, MessageData message, Brush linkColor)
        {
            // Clearing first makes a rebuild replace the old content rather than append to it; a
            // null message leaves the TextBlock empty.
            inlineCollection.Clear();
            if (message == null)
                return;

            string strCurrentRun = string.Empty;

            int i = 0;
            while(i < message.Text.Length)
            {
                strCurrentRun += message.Text[i];

                foreach(var link in message.Links)
                {
                    if(link.StartIndex == i + 1 || link.StopIndex == i + 1)
                    {
                        if(link.StartIndex <= i && link.StopIndex >= i)
                        {
                            AddInLineHyperlink(behavior, ref strCurrentRun, inlineCollection, link.Text, link.Url, linkColor);
                            // Only the first link matching a character is handled.
                            break;
                        }
                        AddInLine(ref strCurrentRun, inlineCollection);
                        break;
                    }
                }

                ++i;
            }

            // Flushes the text after the last link, or the whole text when there are no links.
            AddInLine(ref strCurrentRun, inlineCollection);
        }

        /// <summary>
        /// The color is fixed at build time, and the default underline is removed so the hover
        /// handlers can add it. The URL serves as both the navigation target and the command
        /// parameter.
        /// </summary>
        private static void AddInLineHyperlink(MakeLinksClickableBehavior behavior, ref string strCurrentRun, InlineCollection inlineCollection, string strText, string strURL, Brush linkColor)
        {
            var hyperLink = new Hyperlink(new Run(strText));
            hyperLink.Foreground = linkColor;
            hyperLink.TextDecorations = null;
            hyperLink.NavigateUri = new Uri(strURL);
            hyperLink.Command = behavior.ClickCommand;
            hyperLink.CommandParameter = strURL; 
            hyperLink.MouseEnter += (obj, e) =>
            {
                var inline = obj as Inline;
                if (inline != null)
                {
                    inline.TextDecorations = TextDecorations.Underline;
                }
            };

            hyperLink.MouseLeave += (obj, e) =>
            {
                var inline = obj as Inline;
                if (inline != null)
                {
                    inline.TextDecorations = null;
                }
            };

            inlineCollection.Add(hyperLink);
            // Drops the characters buffered for the link span, because the hyperlink shows
            // link.Text instead.
            strCurrentRun = string.Empty;
        }

        private static void AddInLine(ref string strCurrentRun, InlineCollection inlineCollection)
        {
            // Skips an empty buffer so back-to-back flushes add no empty Runs.
            if (strCurrentRun.Length <= 0)
                return;

            inlineCollection.Add(new Run(strCurrentRun));
            strCurrentRun = string.Empty;
        }
    }
}
