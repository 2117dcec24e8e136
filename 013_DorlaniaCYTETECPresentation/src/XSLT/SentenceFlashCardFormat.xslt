<?xml version="1.0" encoding="utf-8"?>
<!--
  FlashCardWindow: turns the text-view XML into textdata/text, one text per word
  (textview/paragraph/word: eng, jpn, pronunciation/mark, pronunciation/kana, time) with
  textdata/@mode "word", or, when there is no word, one text per phrase
  (textview/paragraph/sentence/phrase: eng, jpn, time/phrase) with textdata/@mode "phrase".
  text: @id (running number), @mediafile (nearest one given), and eng / jpn as the english /
  japanese flags ask, then pronunciation and time.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" indent="no"/>

  <xsl:param name="english" select="1"/>
  <xsl:param name="japanese" select="1"/>

  <xsl:template match="/">
    <xsl:variable name="words" select="//textview/paragraph/word"/>
    <textdata>
      <xsl:choose>
        <xsl:when test="$words">
          <xsl:attribute name="mode">word</xsl:attribute>
          <xsl:apply-templates select="$words"/>
        </xsl:when>
        <xsl:otherwise>
          <xsl:attribute name="mode">phrase</xsl:attribute>
          <xsl:apply-templates select="//textview/paragraph/sentence/phrase"/>
        </xsl:otherwise>
      </xsl:choose>
    </textdata>
  </xsl:template>

  <xsl:template match="word | phrase">
    <text>
      <xsl:attribute name="id">
        <xsl:choose>
          <xsl:when test="self::word">
            <xsl:number level="any" count="word"/>
          </xsl:when>
          <xsl:otherwise>
            <xsl:number level="any" count="sentence/phrase"/>
          </xsl:otherwise>
        </xsl:choose>
      </xsl:attribute>
      <xsl:attribute name="mediafile">
        <xsl:value-of select="ancestor-or-self::*[@mediafile][1]/@mediafile"/>
      </xsl:attribute>
      <xsl:if test="$english = 1">
        <xsl:copy-of select="eng"/>
      </xsl:if>
      <xsl:if test="$japanese = 1">
        <xsl:copy-of select="jpn"/>
      </xsl:if>
      <xsl:copy-of select="pronunciation"/>
      <xsl:copy-of select="time"/>
    </text>
  </xsl:template>
</xsl:stylesheet>
